/*
 * Ties one objective to the shared LineNav. On Active it points the line from the player-tagged
 * object to this objective, routing through an in-between target when one is set; on Complete or
 * Inactive it clears the line's From and TargetPoint. Setup fills the LineNav, player and target
 * lazily and runs in Awake and again before every Show or state change, so lookups that failed
 * earlier are retried.
 */
using UnityEngine;

public class ObjectiveNavHandler : MonoBehaviour
{
    private const string DefaultPlayerTag = "Player";

    [SerializeField, Header("if left empty it will do nothing")]
    private Transform _inBetweenTarget;
    [SerializeField, Header("The target, if you leave this empty it will be this transform")]
    private Transform _target;
    [SerializeField, Header("The player tag, default set on 'Player'")]
    private string _playerTag = DefaultPlayerTag;
    private LineNav _lineNav;
    private Transform _player;

    private void Awake()
    {
        Setup();
    }

    private void Setup()
    {
        if(_lineNav == null)
        {
            // LineNav.Instance is only set in LineNav.Start, so this can still be null during
            // Awake.
            _lineNav = LineNav.Instance;
        }
        if(_player == null)
        {
            // If no object has the tag, _player stays null and the search repeats on the next
            // Setup.
            GameObject pl = GameObject.FindGameObjectWithTag(_playerTag);
            if(pl != null)
            {
                _player = pl.transform; 
            }
        }
        if(_target == null)
        {
            _target = transform;
        }
    }

    public void Show()
    {
        Setup();
        // From and TargetPoint are only filled when empty, so a target already on display is not
        // replaced by another objective's Show.
        if(_lineNav.From == null)
        {
            _lineNav.From = _player;
        }
        if(_inBetweenTarget != null)
        {
            _lineNav.InBetweenPoint = _inBetweenTarget;
        }
        if (_lineNav.TargetPoint == null)
        {
            _lineNav.TargetPoint = _target;
        }
    }

    public void Hide()
    {
        if(_lineNav == null)
        {
            return;
        }
        if (_lineNav.From != null)
        {
            _lineNav.From = null;
        }
        if (_lineNav.TargetPoint != null)
        {
            _lineNav.TargetPoint = null;
        }
    }

    public void ObjectiveStateChanged(MissionObjectiveState state)
    {
        Setup();

        if (state == MissionObjectiveState.Active)
        {
            Show();
        }
        if (state == MissionObjectiveState.Complete)
        {
            Hide();
        }
        if (state == MissionObjectiveState.Inactive)
        {
            Hide();
        }
    }
}
