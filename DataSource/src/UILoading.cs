/*
 * Animates a loading label. PlayAni shows the panel and starts appending one, two or three dots to
 * the localized loading text, and Update advances the dots every 0.7 seconds until StopAni hides
 * the panel and halts the cycle.
 */
using UnityEngine;

[AddComponentMenu("GlobalScript/UI/UILoading")]
public class UILoading : MonoBehaviour
{
	private const float				HUADIAN_INTERVAL = 0.7f;
	public UILabel					textLabel;
	private readonly string[] arrText = {".","..","..."};
	public GameObject               UIObj;
    public UISprite                 bgSprite;
    public GameObject               bgBoxColider;
	private float					m_lastRefreshPoint = 0f;
	private int						m_nIndex = 0;
	private bool					m_bStop = true;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_bStop == false)
		{
			if((Time.time - m_lastRefreshPoint) >= HUADIAN_INTERVAL)
			{
				// m_nIndex is still 0 after PlayAni, so the first tick shows one dot again; after
				// that the modulo cycles 1, 2, 0 and so on through arrText.
				textLabel.text = DataSource.CDataMngr.GetString ("Common_Loading") + arrText[(m_nIndex++)%3];
				m_lastRefreshPoint = Time.time;
			}
		}
    
	}

    public void PlayAni(bool bShowBg = false)
    {
        bgSprite.gameObject.SetActive(bShowBg);
		m_nIndex = 0;
		m_lastRefreshPoint = Time.time;
		m_bStop = false;
		textLabel.text = DataSource.CDataMngr.GetString ("Common_Loading") + arrText[0];
        UIObj.SetActive(true);
    }

	public void StopAni()
	{
        UIObj.SetActive(false);
		m_bStop = true;
	}
}
