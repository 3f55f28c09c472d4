/*
 * Loads one binary data table from Resources, and provides a generic base for components kept as a
 * single instance across scene loads, found or created on first access and cleared at quit.
 */
using UnityEngine;

public class InitTable
{
	public static void TableLoad()
	{
		if(VerifyManager.Instance._debug == true)
		Debug.Log("TableLoad");
		LoadTable(new TBL.DataTable.Loader());
	}
	
	static void LoadTable(ReaL.ILoader loader )
	{
		loader.Init();
		
		// After Init, the asset is looked up in the ScriptTable folder by the loader's file name.
		TextAsset dataTableBin = Resources.Load("ScriptTable/" + loader.GetFileName()) as TextAsset;
		
		System.IO.Stream stream = new System.IO.MemoryStream(dataTableBin.bytes);
		
		loader.ReadStream(stream);
	}
}

public abstract class SingletonDontDestroy<Ty> : MonoBehaviour where Ty : SingletonDontDestroy<Ty>	
{
	private static Ty m_Instance = null;
	private static bool m_isShutDown = false;
	
	public static Ty Instance
	{
		get
		{
			// After OnApplicationQuit, access yields null instead of creating a new object during
			// shutdown.
			if ( m_isShutDown == true )
			{
				return null;
			}
			
			if ( m_Instance == null )
			{
				m_Instance = (Ty)FindObjectOfType( typeof(Ty));
				
				if (FindObjectsOfType(typeof(Ty)).Length > 1)
				{
					string objectName = typeof(Ty).ToString();
					
					Debug.LogError("[Singleton] Something went really wrong " +
					               " - there should never be more than 1 singleton!" +
					               " Reopenning the scene might fix it. " + objectName + " class");
					
					return m_Instance;
				}
				
				if ( m_Instance == null )
				{
					GameObject singleton = new GameObject(typeof(Ty).ToString());
					m_Instance = singleton.AddComponent<Ty>();
				}
				
				if ( m_Instance == null )
				{
					Debug.LogError("ERROR: did not create an instance of " + typeof(Ty).ToString());
				}
				
			}
			
			return m_Instance;
		}
	}

	void Awake()
	{
		// A second copy, such as one placed in a newly loaded scene, destroys its own object so
		// the first stays the instance.
		if(m_Instance && m_Instance != this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			m_Instance = this as Ty;
		}
		
		DontDestroyOnLoad (this);
	}

	void OnApplicationQuit()
	{
		m_Instance = null;
		m_isShutDown = true;
	}
}
