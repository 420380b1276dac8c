/*
 * Recomputes the UI root's manual height in Awake and every Update, so the reference area stays
 * fully visible on the current screen shape.
 */
using UnityEngine;

public class Resize : MonoBehaviour
{
    #region Set it at the editor
    public UIRoot uiRoot; //uiroot 
    public Camera[] uiCameras;
    #endregion

    #region 3d
    public float currentFOV;
#endregion

    public int manualWidth = 960;
    public int manualHeight = 540;

    void Awake()
    {
        if (uiRoot == null)
        {
            Debug.Log("请先设置uiRoot！");
        }
        AdaptiveUI();
    }

    void Update()
    {
        AdaptiveUI();
    }

    //自适应的比例算法，以某一边为标准进行等比缩放
    private void AdaptiveUI()
    {
        if (uiRoot != null)
        {
            // The condition is true when the screen is taller than 960:540, cross-multiplied to
            // avoid division. Height then grows so the width fits: 1024x768 gives 960*768/1024 =
            // 720. Otherwise height stays 540.
            if (Screen.height * manualWidth > manualHeight * Screen.width)
            {
                uiRoot.manualHeight = manualWidth * Screen.height / Screen.width;
                
            }
            else 
            {
                uiRoot.manualHeight = manualHeight;
            }
        }
    }
    #region 3d
    private void GetCameraFOV()
    {
        // Scales the perspective FOV by the ratio of reference to screen aspect. At 1024x768 the
        // ratio is 1.333, so 60 degrees becomes about 75.
        float tanValue = (manualWidth * Screen.height) / ((float)Screen.width * manualHeight);
        float currentFOVhalfInRadius = Mathf.Tan((3.1415926f * currentFOV / 2) / 180);
        float desFov = Mathf.Atan(currentFOVhalfInRadius * tanValue) * 180 / 3.1415926f * 2;
        if (uiCameras != null)
        {
            foreach (var c in uiCameras)
            {
                //if not ortho mode change the fieldOfView
                if (!c.isOrthoGraphic)
                    c.fieldOfView = desFov;
            }
        }
    }
    #endregion
}
