/*
 * Connects scene changes to the rest of the game. While enabled, it listens to MySceneManager's
 * static scene-change callback and turns entry into the play scene into its own acPlayScene event.
 * Restart, extra game and next level all unload the active scene and load the play scene
 * asynchronously. The haptic helpers skip vibration calls while hapticsDisabled is set, except
 * StopLoopingHaptic, which always runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using MoreMountains.NiceVibrations;

public partial class AllGameManager : MonoBehaviour {
    #region PrivateVar
    private Levels _mData = null;
    /// <summary>
    /// Static, so the value is shared by every instance and survives scene reloads; it stays -1
    /// until something assigns CurrentBackGroundType.
    /// </summary>
    private static int currentBGType = -1;
    private ChienThuatLable chienThuatLabel;
    private ChienThuatInfo currentChienThuatInfo = null;
    private ChienThuatGoal currentChienThuatGoal = null;
    #endregion

    #region Delegate/Events
    
    public event Action acPlayScene;
    public event Action acDispHome;
    public event Action acLevelCompleted;
    public event Action acTestBedCompleted;

    #endregion

    public static int CurrentBackGroundType
    {
        get
        {
            return currentBGType;
        }

        set
        {
            currentBGType = value;
        }
    }

    public void DispHome()
    {
        if (acDispHome != null)
            acDispHome();
    }

    public void PlayChienThuat(ChienThuatLable _lable)
    {
       
    }

    #region UI_Control
    public void ClickPlayButton()
    {
    }

    public void ClickMarketButton()
    {
    }

	private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the static callback from calling
        // into a disabled or destroyed manager.
        MySceneManager.acSceneChanged += AcSceneChanged;
    }

	private void OnDisable()
    {
        MySceneManager.acSceneChanged -= AcSceneChanged;

    }

#endregion

    private void AcSceneChanged(string _sceneName)
    {
        // Only the play scene's name raises acPlayScene; changes to any other scene are ignored.
        if (_sceneName.Equals(Constants.SCENE_NAME_PLAY))
        {
            if (acPlayScene != null)
                acPlayScene();
        }
    }

    public void ReloadScene()
    {

        // Neither async operation is awaited, so the method returns before the play scene has
        // finished loading.
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
        SceneManager.LoadSceneAsync(Constants.SCENE_NAME_PLAY);
    }
    public void PlayExtraGame()
    {

        // Clears the stored label to NONE before reloading, so the new play scene starts with no
        // label selected.
        chienThuatLabel = ChienThuatLable.NONE;
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
        SceneManager.LoadSceneAsync(Constants.SCENE_NAME_PLAY);
    }

    public void NextLevel()
    {
        // The counter is raised before Save so the written file already points at the next level.
        // FindObjectOfType returns null when no GameManager is in the scene, and the Save call
        // would then throw.
        currentLevel += 1;
        FindObjectOfType<GameManager>().Save();
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
        SceneManager.LoadSceneAsync(Constants.SCENE_NAME_PLAY);

    }

    public void SetCollisionHaptic(HapticTypes _hapticType)
    {
        if(hapticsDisabled == false)
        MMVibrationManager.Haptic(_hapticType);
    }

    public void SetLoopingHaptic(HapticTypes _hapticType)
    {
        // The loop always uses LightImpact with fixed parameters and is tied to this manager's
        // GameObject.
        if (hapticsDisabled == false)
            MMVibrationManager.ContinuousHaptic(
            1,
            1,
            7f,
            0.95f,
            gameObject,
            false,
            HapticTypes.LightImpact,
            false,
            false
         );
    }

    public void StopLoopingHaptic()
    {
        // Not gated by hapticsDisabled, so a loop that started before haptics were turned off
        // still stops.
        MMVibrationManager.StopContinuousHaptic(false);
    }
}
