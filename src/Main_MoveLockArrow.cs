using UnityEngine;
using UnityEngine.UI;

public class Main_MoveLockArrow : ObjectBase
{
    public Image mImage;
    bool mIsUp = true;
    int mCount = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        if(mIsUp)
        {
            mCount += 1;
            if (mCount >= 15)
            {
                mImage.enabled = false;
                mIsUp = false;
            }
        }
        else
        {
            mCount -= 1;
            if (mCount <= 0)
            {
                mImage.enabled = true;
                mIsUp = true;
            }
        }
    }
}
