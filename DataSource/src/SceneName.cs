/*
 * Shows the current level's name banner. After a 0.5 s delay the coroutine activates the label and
 * background and plays every child TweenAlpha forward. Once duration seconds have passed, Update
 * plays them in reverse, and when the background's fade finishes in reverse the object destroys
 * itself. The name comes from the level data that matches LevelMngr's levelID.
 */
using UnityEngine;
using System.Collections;

public class SceneName : MonoBehaviour 
{
    public UILabel sceneNameLabel;
    public UISprite scenebgSprite;
    public float duration = 2f;
    private float m_fEndTime = 0;
    private float m_fDelay = 0.5f;

	void Start () 
    {
        StartCoroutine(WaitSeconds());

        DataSource.LevelData ld = DataSource.CDataMngr.GetLevelDataByName(LevelMngr.main.levelID.ToString());
        if (ld != null)
        {
            sceneNameLabel.text = DataSource.CDataMngr.GetString(ld.nameIndex);
        }
	}
	
	void Update () 
    {
        // m_fEndTime is 0 until WaitSeconds sets it, so this condition already holds during the
        // delay. After the end time, PlayReverse is called again every frame.
        if (Time.time >= m_fEndTime)
        {
            TweenAlpha[] arrTws = GetComponentsInChildren<TweenAlpha>();
            for (int i = 0; i < arrTws.Length; ++i )
            {
                arrTws[i].PlayReverse();
            }
        }
	}

    IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(m_fDelay);

        m_fEndTime = Time.time + duration;

        sceneNameLabel.gameObject.SetActive(true);
        scenebgSprite.gameObject.SetActive(true);
        TweenAlpha[] arrTw = GetComponentsInChildren<TweenAlpha>();
        foreach (TweenAlpha tw in arrTw)
        {
            tw.PlayForward();
        }
    }

    public void OnTweenFinished()
    {
        // OnTweenFinished also runs after the forward fade; only the reverse fade of the
        // background destroys the banner.
        if (scenebgSprite.GetComponent<TweenAlpha>().direction == AnimationOrTween.Direction.Reverse)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
