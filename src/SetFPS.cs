using UnityEngine;

public class SetFPS : MonoBehaviour
{
    public int CustomFrames;

    // Start is called before the first frame update
    void Start()
    {
        // vSyncCount is set to zero first so that targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;
        // Zero means unset and falls back to 30; any other value is used unchanged.
        if (CustomFrames != 0)
        {
            Application.targetFrameRate = CustomFrames;
        }
        else
        {
            Application.targetFrameRate = 30;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
