/*
 * Fills a title label and a text label from the help record for an id, resolving both through the
 * string table; an unknown id leaves the labels unchanged.
 */
using UnityEngine;
using DataSource;

public class HelpUnit : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel textLabel;

    void Start() {
    }

    void Update() {
    }

    public void SetHelpInfo(string strHelpID) {
        HelpData hd = CDataMngr.GetHelpDataByID(strHelpID);
        if(hd != null) {
            titleLabel.text = CDataMngr.GetString(hd.m_strTitleIndex);
            textLabel.text = CDataMngr.GetString(hd.m_strTextIndex);
        }
    }
}
