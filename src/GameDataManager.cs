using GALNELOR;
using UnityEngine;

/// <summary>
/// The state of the level in play: the team and the hero in play, blood, score, stars and the
/// album piece found, each change told to the HUD. It ends the level: lost when the hero is killed
/// with no blood left or an instance level's time runs out, won when the hero reaches the chest.
/// </summary>
public class GameDataManager : ISingleton<GameDataManager>
{
	private const int kMaxBlood = 3;
	private HeroObject[] _arrHero = new HeroObject[0];
	private int _nBlood;
	private int _nScore;
	private int _nStar;
	private int _nAlbumID;
	private int _nAlbumIndex;

	public HeroObject Hero { get; private set; }

	/// <summary>
	/// The place of the hero in play in the team (UserInfoMgr's hero array).
	/// </summary>
	public int MyHeroIndex { get; private set; }

	/// <summary>
	/// True while no level is played: from the start of loading until LoadingPanel finishes, and
	/// once the level ended. Nothing of the battle moves meanwhile.
	/// </summary>
	public bool IsPauseGame { get; set; }

	public CameraController CameraControl { get; set; }

	public int Star
	{
		get { return _nStar; }
	}

	public GameDataManager()
	{
		IsPauseGame = true;
		Messenger.AddListener<HeroObject>(OnKillHero, SystemEventType.EN_KILL_HERO);
		Messenger.AddListener<EnemyObject, GameObject, OperationStateCode>(OnKillEnemy, SystemEventType.EN_KILL_ENEMY);
		Messenger.AddListener(OnHeroAttackEnd, SystemEventType.EN_HERO_ATTACK_END);
		Messenger.AddListener(OnCountDownComplete, UIEventType.EN_UI_COUNT_DOWN_COMPLETE);
	}

	/// <summary>
	/// Starts a level with the team's heroes (null where a place has none) and the one at nIndex in
	/// play: full blood, no score, stars or album piece, paused until loading ends.
	/// </summary>
	public void InitData(HeroObject[] arrHero, int nIndex)
	{
		_arrHero = arrHero;
		_nBlood = kMaxBlood;
		_nScore = 0;
		_nStar = 0;
		_nAlbumID = 0;
		_nAlbumIndex = 0;
		IsPauseGame = true;
		for (int i = 0; i < _arrHero.Length; i++)
		{
			if (_arrHero[i] != null)
			{
				_arrHero[i].Obj.SetActive(i == nIndex);
			}
		}
		MyHeroIndex = nIndex;
		Hero = _arrHero[nIndex];
		CameraControl.SetCameraPos(Hero.Obj.transform, true);
	}

	/// <summary>
	/// The next hero of the team takes the place, facing, speed and move of the one in play. The
	/// one leaving gets its attack back, as its skill, stopped with its object, no longer can.
	/// </summary>
	public void ChangeMyHero()
	{
		int nIndex = MyHeroIndex;
		do
		{
			nIndex = (nIndex + 1) % _arrHero.Length;
		} while (_arrHero[nIndex] == null);
		if (nIndex == MyHeroIndex)
		{
			return;
		}
		HeroObject old = Hero;
		Hero = _arrHero[nIndex];
		MyHeroIndex = nIndex;
		Hero.Obj.transform.position = old.Obj.transform.position;
		Hero.Obj.transform.localScale = old.Obj.transform.localScale;
		old.Obj.SetActive(false);
		old.Player.Permissions.AttackEnabled = true;
		old.Player.BehaviorState.Attacking = false;
		old.Player.BehaviorState.AttackFinished = true;
		Hero.Obj.SetActive(true);
		Hero.Controller.SetForce(old.Controller.Speed);
		Hero.Player.SetHorizontalMove(old.Player.HorizontalMove);
		CameraControl.SetCameraPos(Hero.Obj.transform, true);
		Messenger.Broadcast(UIEventType.EN_UI_CHANGE_HERO);
	}

	/// <summary>
	/// The hero attacks when allowed: standing, in the air or running, as it is. The attack takes
	/// the permission until the attack (or its skill) ends.
	/// </summary>
	public void StartAttack()
	{
		if (IsPauseGame || !Hero.Player.Permissions.AttackEnabled)
		{
			return;
		}
		Hero.Player.Permissions.AttackEnabled = false;
		Hero.Player.BehaviorState.Attacking = true;
		Hero.Player.BehaviorState.AttackFinished = false;
		if (!Hero.Controller.State.IsGrounded)
		{
			Hero.StartAttack(HeroStateType.AirAttack);
		}
		else if (Hero.Controller.Speed.x != 0f)
		{
			Hero.StartAttack(HeroStateType.MovingAttack);
		}
		else
		{
			Hero.StartAttack(HeroStateType.Attack);
		}
		Messenger.Broadcast(SystemEventType.EN_HERO_ATTACK);
	}

	/// <summary>
	/// A launch ended: a hero attacking with its sequence has its attack back; one with a skill (the
	/// Skill child of its prefab) gets it from the skill, SkillDuration after the attack.
	/// </summary>
	private void OnHeroAttackEnd()
	{
		if (Hero.Obj.transform.Find("Skill") != null)
		{
			return;
		}
		Hero.Player.BehaviorState.Attacking = false;
		Hero.Player.BehaviorState.AttackFinished = true;
		Hero.Player.Permissions.AttackEnabled = true;
	}

	public int GetBlood()
	{
		return _nBlood;
	}

	public void AddBlood(int nBlood)
	{
		_nBlood += nBlood;
		Messenger.Broadcast(UIEventType.EN_UI_SUBBLOOD);
	}

	public int GetScore()
	{
		return _nScore;
	}

	public void AddScore(int nScore)
	{
		_nScore += nScore;
		Messenger.Broadcast(UIEventType.EN_UI_REFRESHSCORE);
	}

	public void AddStar()
	{
		_nStar++;
		Messenger.Broadcast(UIEventType.EM_UI_ADDSTAR);
	}

	/// <summary>
	/// Keeps the album piece found in this level; ResultPanel unlocks it on a win.
	/// </summary>
	public void SetAlbum(int nAlbumID, int nIndex)
	{
		_nAlbumID = nAlbumID;
		_nAlbumIndex = nIndex;
	}

	/// <summary>
	/// 0 and 0 when no piece was found.
	/// </summary>
	public void GetAlbum(out int nAlbumID, out int nIndex)
	{
		nAlbumID = _nAlbumID;
		nIndex = _nAlbumIndex;
	}

	/// <summary>
	/// The hero plays on where it fell, standing still and free to attack; ResultPanel gives the
	/// blood and the invincible prop.
	/// </summary>
	public void Revive()
	{
		Hero.Player.Permissions.AttackEnabled = true;
		Hero.Player.BehaviorState.Attacking = false;
		Hero.Player.BehaviorState.AttackFinished = true;
		Hero.Player.ResetSpeedHero();
		IsPauseGame = false;
	}

	/// <summary>
	/// Ends the level once: play stops and the result window opens, a win with the score, the
	/// stars and the level's chest.
	/// </summary>
	public void GameOver(bool bWin)
	{
		if (IsPauseGame)
		{
			return;
		}
		IsPauseGame = true;
		Hero.Player.SetHorizontalMove(0f);
		if (bWin)
		{
			ISingleton<ResultPanelMgr>.Instance().ShowWinPanel(_nScore, _nStar, ChestType.kNormal);
		}
		else
		{
			ISingleton<ResultPanelMgr>.Instance().ShowLosePanel();
		}
	}

	/// <summary>
	/// A hit that can land costs one blood; the last one loses the level, else the hero cannot be
	/// hit for a while (the invincible prop).
	/// </summary>
	private void OnKillHero(HeroObject hero)
	{
		if (IsPauseGame || !Hero.Player.BehaviorState.IsCanHit)
		{
			return;
		}
		Hero.Player.BehaviorState.IsCanHit = false;
		AddBlood(-1);
		if (_nBlood <= 0)
		{
			GameOver(false);
		}
		else
		{
			HeroSpecialSkillMgr.GetSingleton().OnCheckUsingProp(PropType.kInvincible);
		}
	}

	private void OnKillEnemy(EnemyObject enemy, GameObject attacker, OperationStateCode code)
	{
		if (IsPauseGame || enemy == null || enemy.IsDelete)
		{
			return;
		}
		enemy.Destroy();
		AddScore(enemy.Model.Score);
	}

	private void OnCountDownComplete()
	{
		GameOver(false);
	}
}
