using UnityEngine;

/// <summary>
/// Scenes the loading bar leads to; the value is the bar's maximum (LoadingPanelMgr.StartLoading).
/// </summary>
public class SceneType
{
	public const int kBattle = 100;
}

/// <summary>
/// Buttons of the battle HUD, sent with EN_UI_BATTLE_BUTTON and highlighted by the guide.
/// </summary>
public enum BattleButtonType
{
	Attack,
	Change,
	Jump,
	Left,
	Right,
}

/// <summary>
/// Which HUD controls show, from none to all.
/// </summary>
public enum ShowOrHideBattleUIType
{
	HideAll,
	HideAction,
	Direction,
	DirectionAndJump,
	NoChange,
	ShowAll,
}

/// <summary>
/// What a boss reports with its blood (EN_ON_BOSS_TRIGGER).
/// </summary>
public enum EnemyBossTrigger
{
	None,
	Hit,
}

/// <summary>
/// The attack the hero starts: standing, in the air, or running.
/// </summary>
public enum HeroStateType
{
	Attack,
	AirAttack,
	MovingAttack,
}

/// <summary>
/// The battle camera. It moves onto a target on x and y (keeping its own z) and, when asked,
/// keeps following it; a shake swings it nVibrato times along x within fStrength for fDuration
/// seconds around that place.
/// </summary>
public class CameraController : MonoBehaviour
{
	private Transform _target;
	private bool _bFollow;
	private Vector3 _vPos;
	private float _fShakeTime;
	private float _fShakeDuration;
	private float _fShakeStrength;
	private int _nShakeVibrato;

	private void Awake()
	{
		_vPos = transform.position;
	}

	public void SetCameraPos(Transform target, bool bFollow)
	{
		_target = target;
		_bFollow = bFollow;
		MoveToTarget();
	}

	public void Shake(float fDuration, float fStrength, int nVibrato, float fRandomness)
	{
		_fShakeTime = fDuration;
		_fShakeDuration = fDuration;
		_fShakeStrength = fStrength;
		_nShakeVibrato = nVibrato;
	}

	public void StopShake()
	{
		_fShakeTime = 0f;
		transform.position = _vPos;
	}

	private void LateUpdate()
	{
		if (_bFollow)
		{
			MoveToTarget();
		}
		if (_fShakeTime > 0f)
		{
			_fShakeTime = Mathf.Max(0f, _fShakeTime - Time.deltaTime);
			float fPhase = (1f - _fShakeTime / _fShakeDuration) * _nShakeVibrato * 360f * Mathf.Deg2Rad;
			transform.position = _vPos + new Vector3(Mathf.Sin(fPhase) * _fShakeStrength, 0f, 0f);
		}
	}

	private void MoveToTarget()
	{
		if (_target != null)
		{
			_vPos = new Vector3(_target.position.x, _target.position.y, _vPos.z);
		}
		transform.position = _vPos;
	}
}

/// <summary>
/// Which list of a level's map (MapJson) an object placed in the level editor goes to.
/// </summary>
public enum AIType
{
	Enemy,
	Goods,
	Nature,
}
