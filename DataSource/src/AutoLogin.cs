/*
 * Drives one login attempt. Login either answers at once (single mode gives false, an open
 * connection gives true) or opens a connection to the configured server. Update then sends the
 * login once connected, or reports false after 5 seconds without a connection. The server's login
 * reply, received through the handler registered in Awake, triggers a save sync and a true
 * callback. Each reported outcome ends by destroying the component, and OnDestroy unregisters the
 * handler.
 */
using UnityEngine;
using System.Collections;


public class AutoLogin : MonoBehaviour
{
	public delegate void LoginCallback(bool bLogin);
	LoginCallback m_callback;
	
	private bool m_Startwork;
	private float m_fStarttowait;
    private bool m_bIsCallLogin;
	void Start()
	{
		Debug.Log("<File version> = " + User.main.version.ToString());
	}
	
	void Update()
	{
		if (m_Startwork)
		{
			if(User.main.net.IsConnected())
			{
                if(!m_bIsCallLogin)
                {
                    // The flag makes the login request go out once, even though Update sees the
                    // connection every frame.
                    m_bIsCallLogin = true;
                    if (User.main.ClientType == -1)
                    {
                        User.main.ClientType = (int)User.ClientTypeEnum.ENTER_NET_MODE;
                    }
                    User.main.Login();
                }
			}
            else if(!User.main.net.IsConnected() && Time.time - m_fStarttowait >= 5f)
            {
                if(m_callback != null)
                    m_callback(false);

                User.main.net.UnRegMessageCallback(RecvMsg);
               
                CreateUtility.Destroy(this);
            }
		}
	}
	
	public void Login(LoginCallback callback)
	{
        if (User.main.ClientType == (int)User.ClientTypeEnum.ENTER_SINGLE_MODE)
        {
            if(callback != null)
                callback(false);
            CreateUtility.Destroy(this);
            return;
        }
		// When not connected and the client type is neither unset (-1) nor net mode, none of these
		// branches runs and the callback is never called.
		if(User.main.net.IsConnected())
		{
			if(callback != null)
				callback(true);
			
			CreateUtility.Destroy(this);
		}
        else if(User.main.ClientType == -1 ||
                    User.main.ClientType == (int)User.ClientTypeEnum.ENTER_NET_MODE)
		{
			//建立新link
			User.main.net.OpenNet(DataSource.CDataMngr.GetConfig().IP, DataSource.CDataMngr.GetConfig().Port);
			
			m_callback = callback;
			m_fStarttowait = Time.time;
			
			m_Startwork = true;
		}
	}
	public void Login_old(LoginCallback callback)
	{
		if(!User.main.net.IsConnected() 
            && (User.main.ClientType == -1 || User.main.ClientType == (int)User.ClientTypeEnum.ENTER_NET_MODE))
		{
			//建立新link
			User.main.net.OpenNet(DataSource.CDataMngr.GetConfig().IP, DataSource.CDataMngr.GetConfig().Port);
			
			// Login_old combines callbacks with +=, so repeated calls each get notified; it also
			// waits through Update when already connected.
			m_callback += callback;
			m_fStarttowait = Time.time;
			
			m_Startwork = true;
		}
		else if(User.main.net.IsConnected())
		{
			
			m_callback += callback;
			m_fStarttowait = Time.time;
			
			m_Startwork = true;
		}
        else if (User.main.ClientType == (int)User.ClientTypeEnum.ENTER_SINGLE_MODE)
        {
            if(callback != null)
                callback(false);

            CreateUtility.Destroy(this);
        }
	}
    void Awake()
    {
        if (Application.isPlaying)
        {
            User.main.net.RegMessageCallback(RecvMsg);
        }
    }
	void OnDestroy()
	{
		if (Application.isPlaying && User.main != null)
		{
			User.main.net.UnRegMessageCallback(RecvMsg);
		}
	}
	
	void UpdateCharInfo()
	{
		User.main.SyncSaveToServer();
	}
	
	void RecvMsg(int nMsgType, ArrayList args)
	{
		switch(nMsgType)
		{
			case (int)NetMsg.MsgType.GS2C_USER_LOGIN_RETURN:
			{	
				UpdateCharInfo();
				
				if(m_callback != null)
						m_callback(true);
				
				
				CreateUtility.Destroy(this);
				break;
			}
		}
	}
}
