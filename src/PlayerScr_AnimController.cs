/*
 * Drives the arms Animator from the movement component's idle and sprint flags every frame, and
 * passes triggers and state queries through to it.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerScr_AnimController : MonoBehaviour
{
    [SerializeField] private FirstPersonPlayerMovement playerMovementController;
    public void SetTrigger(string triggerName)
    {
        _armsAnimator.SetTrigger(triggerName);
    }

    public AnimatorStateInfo GetStateInfo()
    {
        return _armsAnimator.GetCurrentAnimatorStateInfo(0);
    }

    [SerializeField] Animator _armsAnimator;

    bool _isSprinting;
    bool _isIdle;

    float _targetSpeed;

    private void Update()
    {
        _isSprinting = playerMovementController.IsSprinting;
        _isIdle = playerMovementController.IsIdle;

        // Idle maps to 0, walking to 0.5 and sprinting to 1; idle is checked first, so it wins
        // over sprint.
        if (_isIdle) { _targetSpeed = 0; }
        else if (!_isSprinting) { _targetSpeed = .5f; }
        else { _targetSpeed = 1; }

        // Each frame starts a new tween toward the target over 0.05 to 0.15 seconds, so the blend
        // value eases rather than jumping.
        DOTween.To(() => _armsAnimator.GetFloat("PlayerSpead"), x => _armsAnimator.SetFloat("PlayerSpead", x), _targetSpeed, Random.Range(0.05f, 0.15f)).SetEase(Ease.InOutSine);
    }

    public void DoorBargeAnimPlay()
    {
        _armsAnimator.SetTrigger("DoorBarged");
    }
}
