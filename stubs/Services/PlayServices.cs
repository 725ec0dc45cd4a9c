// Stand-in for the Google Play services types that the first commit's Com.Google.Android.Gms
// interfaces name (PendingResult, GoogleApiClient, Status, Stats_LoadPlayerStatsResultObject).
// Not Play services: nothing calls them, so they are the plainest types those names need.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
