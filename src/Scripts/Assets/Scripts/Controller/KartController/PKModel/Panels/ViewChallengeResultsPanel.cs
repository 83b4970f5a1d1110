/*
 * Result screen for a challenge. Show feeds the model to the score module, the result card and the
 * button module. Start hides this panel, and OutPut_OnClose delegates to the button module, which
 * restores sprite positions and hides its panel.
 */
using UnityEngine;

public class ViewChallengeResultsPanel : MonoBehaviour
{
    public ScoreModule ScoreModuleObject = null;
    public CarPkModule_Result CarPkModule_Result = null;
    public ResultsButtonModuleManagement ResultsButtonModule = null;


    private CompititionMatchItemModel m_Model;//模型

    public CompititionMatchItemModel Model
    {
        get
        {
            return this.m_Model;
        }
        set
        {
            this.m_Model = value;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(CompititionMatchItemModel vModel)
    {
        Model = vModel;
        ScoreModuleObject.InitScoreModel(vModel);
        CarPkModule_Result.InitCarPKModel(vModel);
        // The button module runs last, after the score and result card are filled from the same
        // model.
        ResultsButtonModule.ShowResultButton(ref vModel);
    }

    public void OnStartButtonClick()
    {
        this.gameObject.SetActive(false);
    }


    public void OutPut_OnClose()
    {
        ResultsButtonModule.OutPut_OnCloseButtonClick();
    }
    
}
