using UnityEngine;

public class GuideAddGold:MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var count = User.main.itemMngr.Count("Money_Gold");
        if (count < 1000)
        {
            User.main.itemMngr.Add("Money_Gold", 1000 - count);
        }
    }
}
