/*
 * Puts the localized string for stringId into a tk2dTextMesh on the same object, or, when there is
 * none, into a UI Text, on Start and whenever StringId is set.
 */
using UnityEngine;

namespace TimeManagerEngine
{
public class LocalizationItem : MonoBehaviour {
	
	[SerializeField]
	private string stringId;
	public string StringId
    {
        get { return stringId; }
        // Setting the id shows the new text at once.
        set
        {
            stringId = value;
            Localize();
        }
    }
	// Use this for initialization
	void Start () {
		Localize();
	}
	
	[ContextMenu("Localize")]
	void Localize()
	{
        tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
        if (textMesh != null)
        {
            textMesh.text = LocalizationManager.GetLocalizedString(stringId);
            // Commit applies the new text to the tk2d mesh.
            textMesh.Commit();
        }
        else
        {
            UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
            if (text)
                text.text = LocalizationManager.GetLocalizedString(stringId);
        }
    }
}
}
