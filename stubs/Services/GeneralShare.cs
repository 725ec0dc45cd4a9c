// Stand-in for the native share plugin (GeneralShare). Not that plugin: no share sheet opens;
// it prints what would be shared.
using UnityEngine;

public class GeneralShare
{
    public void shareText(string subject, string body)
    {
        Debug.Log("[share] " + (string.IsNullOrEmpty(subject) ? "" : subject + " ") + body);
    }
}
