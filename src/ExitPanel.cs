/*
 * Exit confirmation panel: OK quits the application outside the editor, Cancel destroys the panel,
 * and destruction unhooks the button handlers and clears the SDKHelper exit-panel flag and object
 * so another panel can be opened.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour
{
    public UIButton btnOk;
    public UIButton btnCancle;

	// Use this for initialization
	void Start () {

        btnOk.GetComponent<UIEventListener>().onClick += _OnClickBtnOk;
        btnCancle.GetComponent<UIEventListener>().onClick += _OnClickBtnCancle;
        // The localized exit hint replaces the label text only when SDKHelper.liveness is false.
        if (!SDKHelper.liveness)
        {
            transform.Find("trsContent/txt_label").GetComponent<UILabel>().text = GameConfig.instance.GetLanguageById(LanguageId.ExitGameHint);
        }
	}
	
	void OnDestroy () {

        btnOk.GetComponent<UIEventListener>().onClick -= _OnClickBtnOk;
        btnCancle.GetComponent<UIEventListener>().onClick -= _OnClickBtnCancle;

        btnOk = null;
        btnCancle = null;

        SDKHelper.showExitPanel = false;
        
        SDKHelper.showExitPanelObject = null;
	}

    void _OnClickBtnOk(GameObject go)
    {
        if (!Application.isEditor)
        {
            Application.Quit();
        }
    }
    void _OnClickBtnCancle(GameObject go)
    {
        Destroy(gameObject);
    }
}
