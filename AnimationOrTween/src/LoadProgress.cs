/*
 * Shows loading progress on a slider and as a whole percentage.
 */
using UnityEngine;

public class LoadProgress : MonoBehaviour {
    #region Set it at the editor
    public UISlider progressSlider;
    public UILabel progressText;
    #endregion

	void Start () {
	}
	
	void Update () {
	}
    
    public void RefreshProgress(float progress)
    {
        progressSlider.value = progress;
        // Truncates rather than rounds, so 0.456 shows as 45%.
        progressText.text = ((int)(progress * 100)) + "%";
    }
}
