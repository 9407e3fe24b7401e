using UnityEngine;

public class GuideAddDiamond:MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        var count = User.main.itemMngr.Count("Money_Diamond");
        if (count < 50)
        {
            User.main.itemMngr.Add("Money_Diamond", 50 - count);
        }
    }
}
