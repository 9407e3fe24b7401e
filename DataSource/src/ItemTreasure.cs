/*
 * Holds a name label and an icon sprite; SetItem and SetTreasure accept an id but change nothing.
 */
using UnityEngine;
using DataSource;

public class ItemTreasure : MonoBehaviour {
    public UILabel itemNameLabel;
    public UISprite itemIconSprite;

    void Start() {
        
    }

    void Update() {
    }

    public void SetItem(string strItemID) {

    }

    public void SetTreasure(string strTreasureID) {
    }
}
