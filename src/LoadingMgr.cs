using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingMgr : MonoBehaviour {
	protected const float LoadingMinimumDuration = 0.1f;

	protected static string context; // Text describing the game context of the level being loaded
	protected static string LevelToLoad = null;
	protected static bool Ready = false;
	protected static bool LoadingInProgress = false;
	public static bool IsReady {
		get {
			return Ready;
		} private set { }
	}
	public static bool IsLoadingInProgress {
		get {
			return LoadingInProgress;
		} private set { }
	}
	
	
	protected float ElapsedTime;
	protected float EndTime = float.MinValue;
	protected bool ShortcutLoadingScreen = false;
	
	protected virtual void Awake() {
		DontDestroyOnLoad(this);
		ShortcutLoadingScreen = false;
		DebugMgr.Instance.NullSafe(d => {
			ShortcutLoadingScreen = d.IsLoadingScreenShortcut();
		});
	}

	private void OnDestroy() {
		Resources.UnloadUnusedAssets();
	}

	protected virtual void Start() {
		LoadingInProgress = true;
		Ready = false;
		ElapsedTime = 0f;
		EndTime = float.MinValue;
		LoadOperation = null;
		StartCoroutine(StartLoading());
	}
	
	protected virtual void Update() {
		// Update the clock
		if (LoadingInProgress) {
			ElapsedTime += Time.deltaTime;
			// If loading level
			if (LoadOperation != null) {
				// If the level is loaded
				if (!Application.isLoadingLevel) {
					// If components are instantiated
					if (BKMonoBehaviour.IsReady) {
						// If the minimum delay is over, or we are using the shortcut
						if (ShortcutLoadingScreen || ElapsedTime >= LoadingMinimumDuration) {
							EndTime = ElapsedTime;
							LoadingInProgress = false;
							Ready = true;
                        }
                    }
                }
            }
        } else {
			EndTime += Time.deltaTime;
        }
		
		// Destroy this GO shortly after loading ended
		if (EndTime > (ElapsedTime + 0.2)) {
			Destroy(this.gameObject);
		}
	}

	
	protected AsyncOperation LoadOperation;
	private IEnumerator StartLoading() {
		LoadOperation = Application.LoadLevelAsync(LevelToLoad);
		yield return LoadOperation;
	}

    /// <summary>
    /// Loads the level.
    /// This call stores the level to load and opens the loading screen, which then loads the level.
    /// </summary>
    /// <param name="_LevelToLoad">Level to load.</param>
    /// <param name="a_context">Text that represents the game context (map, coop, tournament...); the level name is used when empty.</param>
    public static void LoadLevel(string _LevelToLoad, string a_context) {
		LevelToLoad = _LevelToLoad;
		if (!string.IsNullOrEmpty(a_context)) {
			LoadingMgr.context = a_context;
		} else {
			LoadingMgr.context = _LevelToLoad;
		}
		Application.LoadLevel("LoadingScreen");
	}
}
