/*
 * Shows the user's gold and diamond counts in two labels. It reads them once on Start, then again
 * on every item-changed event until the component is destroyed.
 */
using UnityEngine;

public class MoneyView : MonoBehaviour
{
    public UILabel goldLabel;
    public UILabel diamondLabel;

    void Start()
    {
        if (null != User.main)
        {
            User.main.events.onItemChanged += MoneyUpdate;
            Refresh();
        }
    }

    void OnDestroy()
    {
        if (null != User.main)
        {
            User.main.events.onItemChanged -= MoneyUpdate;
        }
    }

    void MoneyUpdate()
    {
        Refresh();
    }

    void Refresh()
    {
        // Both counts are read fresh and both labels rewritten on every refresh, whichever item
        // changed.
        int nGold = User.main.itemMngr.Count("Money_Gold");
        int nDiamond = User.main.itemMngr.Count("Money_Diamond");
        goldLabel.text = nGold.ToString();
        diamondLabel.text = nDiamond.ToString();
    }
}
