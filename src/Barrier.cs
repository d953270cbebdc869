/*
 * Drives one star-gated barrier's lock icon, star icon and star count label, and raises events
 * when it becomes unlockable, is unlocked or is pressed. Start looks up the saved record for ID,
 * reads the total star count from SaveSystem and hands both to Init. Init sets the icons and the
 * unlockable flag. Unlock needs that flag and writes the unlock back to the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class Barrier : MonoBehaviour {

    /// <summary>
    /// Bit flags combined with | and tested in DisableObjects, so one call can hide any mix of the
    /// three UI parts.
    /// </summary>
    private const int LockImageValue = 0x0001;
    private const int StarImageValue = 0x0002;
    private const int StarLabelValue = 0x0004;

    [SerializeField]
    private GameObject _lockImage;
    [SerializeField]
    private GameObject _starImage;
    [SerializeField]
    private Text _starsLabel;
    
    /// <summary>
    /// _id is taken from the save record, while the public ID is the key used to look that record
    /// up.
    /// </summary>
    private int _id;
    private int _maxStars;
    private int _currentStars;
    private bool _isUnlocked;
    private bool _isCanBeUnlocked;
    private bool _isEndBarrier;
    public int ID;

    public event System.Action<int, int> OnUnlocked;
    public event System.Action<int> OnCanBeUnlocked;
    public event System.Action<int, bool> OnButtonPressed;

    public int Stars { get { return _maxStars; } }
    public bool IsUnlocked { get { return _isUnlocked; } }

    /// <summary>
    /// Reads this barrier's data from the save by its ID, with the save's total stars.
    /// </summary>
    private void Start()
    {
        SaveSystem.Init();
        BarrierData data = SaveSystem.GetBarrierByID(ID);
        Init(data.ID, data.Stars, SaveSystem.GetTotalStars(), data.IsUnlocked, data.IsEndBarrier);
    }
    
    /// <summary>
    /// End barriers keep their lock image but lose the star icon and label. Other barriers hide all
    /// three parts when already unlocked. Otherwise they show "current/max" and become unlockable
    /// once the total reaches the requirement. For example, 12 stars against 10 gives "12/10" and
    /// raises OnCanBeUnlocked.
    /// </summary>
    public void Init(int id, int maxStars, int currentStars, bool isUnlocked, bool isEndBarrier)
    {
        _id = id;
        _maxStars = maxStars;
        _currentStars = currentStars;
        _isUnlocked = isUnlocked;
        _isEndBarrier = isEndBarrier;


        if (!_isEndBarrier)
        {
            if (_isUnlocked)
            {
                DisableObjects(LockImageValue | StarImageValue | StarLabelValue);
            }
            
            if (!_isUnlocked)
            {
                UpdateLabel(_maxStars, _currentStars);
                
                // >= means an exact match is enough: 10 of 10 stars qualifies.
                if (_currentStars >= _maxStars)
                {
                    _isCanBeUnlocked = true;
                }
            }
            
        }

        if (_isEndBarrier)
        {
            DisableObjects(StarImageValue | StarLabelValue);
        }


        // OnCanBeUnlocked fires from inside Init, so only listeners subscribed before Start runs
        // receive it.
        if (_isCanBeUnlocked)
        {
            CanBeUnlocked();
        }
    }

    public void Unlock()
    {
        // Calls made before the barrier is unlockable do nothing, and nothing is written to the
        // save.
        if (_isCanBeUnlocked)
        {
            _isUnlocked = true;
            SaveSystem.UnlockBarrierByID(_id);
            DisableObjects(LockImageValue | StarImageValue | StarLabelValue);

            Unlocked(_maxStars);
        }
    }

    public void OnClick()
    {
        // Reports the press along with the unlockable flag, and leaves the handler to decide what
        // follows.
        if (OnButtonPressed != null)
            OnButtonPressed(_id, _isCanBeUnlocked);
    }

    private void UpdateLabel(int maxStars, int currentStars)
    {
        _starsLabel.text = string.Format("{0}/{1}", currentStars, maxStars);
    }

    private void DisableObjects(int values)
    {
        // Each part is skipped when unassigned, so a barrier may leave any of the three references
        // empty.
        if ((values & LockImageValue) == LockImageValue && _lockImage != null)
        {
            _lockImage.SetActive(false);
        }

        if ((values & StarImageValue) == StarImageValue && _starImage != null)
        {
            _starImage.SetActive(false);
        }

        if ((values & StarLabelValue) == StarLabelValue && _starsLabel != null)
        {
            _starsLabel.enabled = false;
        }
    }

    private void Unlocked(int maxStars)
    {
        if (OnUnlocked != null)
            OnUnlocked(_id, maxStars);
    }

    private void CanBeUnlocked()
    {
        if(OnCanBeUnlocked != null)
            OnCanBeUnlocked(_id);
    }
}
