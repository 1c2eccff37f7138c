public partial class AllGameManager
{
    /// <summary>
    /// Set in Awake; with several instances, the last to wake is kept.
    /// </summary>
    public static AllGameManager Instance { get; private set; }

    /// <summary>
    /// GameManager's static under the name this class uses.
    /// </summary>
    public bool hapticsDisabled
    {
        get
        {
            return GameManager.hapticsDisabled;
        }

        set
        {
            GameManager.hapticsDisabled = value;
        }
    }

    /// <summary>
    /// Forwards to GameManager's static, so every instance reads and writes the same level.
    /// </summary>
    public int currentLevel
    {
        get
        {
            return GameManager.currentLevel;
        }

        set
        {
            GameManager.currentLevel = value;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
