/*
 * Drives the attack skill from messenger events. An attack plays a sound, records where the parent
 * started, and runs AttackEnd, which suspends gravity, lifts a grounded hero, then clears the
 * attack state and re-enables attacking after a cooldown. While an attack is in progress, jump
 * start and jump end set and clear an upward speed. The listeners exist only between OnEnable and
 * OnDisable.
 */
using System.Collections;
using UnityEngine;

public class AladdinSkill : MonoBehaviour
{
	private void OnEnable()
	{
		Messenger.AddListener(this.Attack, SystemEventType.EN_HERO_ATTACK);
		Messenger.AddListener(this.GoUpStart, UIEventType.EN_UI_JUMP_START);
		Messenger.AddListener<bool>(this.GoUpEnd, UIEventType.EN_UI_JUMP_END);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener(this.Attack, SystemEventType.EN_HERO_ATTACK);
		Messenger.RemoveListener(this.GoUpStart, UIEventType.EN_UI_JUMP_START);
		Messenger.RemoveListener<bool>(this.GoUpEnd, UIEventType.EN_UI_JUMP_END);
	}

	private void Attack()
	{
		StartCoroutine(this.AttackEnd());
		ISingleton<SoundManager>.Instance().PlayAudio("effect_aladdin_attack", false, true);
		// bFirst stays true until AttackEnd finishes, so further attack events in that window keep
		// the first start position.
		if (!this.bFirst)
		{
			this.posStart = transform.parent.localPosition;
			this.bFirst = true;
		}
	}

	private IEnumerator AttackEnd()
	{
		ISingleton<GameDataManager>.Instance().Hero.Controller.ResetObjSpeed();
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsIgnoreGravity = true;
		// After a fixed 0.4 s, a hero still on the ground is moved 20 units up and its speed is
		// reset again.
		yield return new WaitForSeconds(0.4f);
		if (ISingleton<GameDataManager>.Instance().Hero.Controller.State.IsGrounded)
		{
			ISingleton<GameDataManager>.Instance().Hero.Obj.transform.position += new Vector3(0f, 20f, 0f);
			ISingleton<GameDataManager>.Instance().Hero.Controller.ResetObjSpeed();
		}
		// This wait makes the total time to this point equal LiveDuration when LiveDuration is at
		// least 0.4 s.
		yield return new WaitForSeconds(this.LiveDuration - 0.4f);
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.AttackFinished = true;
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.Attacking = false;
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsIgnoreGravity = false;
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsUpFlying = false;
		ISingleton<GameDataManager>.Instance().Hero.Controller.OtherSpeed = Vector2.zero;
		// AttackEnabled is set back to true only after a further SkillDuration wait, which is 2 s
		// by default.
		yield return new WaitForSeconds(this.SkillDuration);
		ISingleton<GameDataManager>.Instance().Hero.Player.Permissions.AttackEnabled = true;
		// The achievement needs at least 500 units of x travel from posStart. For example, moving
		// from 120 to 650 is 530 and qualifies. Levels 2001, 2002 and 2003 are excluded.
		if (Mathf.Abs(transform.parent.localPosition.x - this.posStart.x) >= 500f && ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2001 && ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2002 && ISingleton<UserInfoMgr>.Instance().CurrLevelID != 2003)
		{
			ISingleton<UserInfoMgr>.Instance().SetAchievementState(44, AchievementGetType.kCanGet);
		}
		// Clearing the flag lets the next attack record a fresh start position.
		this.bFirst = false;
	}

	private void GoUpStart()
	{
		// Jump input steers only during an attack. Otherwise this handler does nothing.
		if (!ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.Attacking)
		{
			return;
		}
		ISingleton<GameDataManager>.Instance().Hero.Controller.ResetObjSpeed();
		// Speed is reset first, so the climb is exactly GoUpSpeed (200 by default) upward, set
		// through OtherSpeed.
		ISingleton<GameDataManager>.Instance().Hero.Controller.OtherSpeed = new Vector2(0f, this.GoUpSpeed);
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsUpFlying = true;
	}

	private void GoUpEnd(bool bEnd)
	{
		if (!ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.Attacking)
		{
			return;
		}
		ISingleton<GameDataManager>.Instance().Hero.Controller.ResetObjSpeed();
		ISingleton<GameDataManager>.Instance().Hero.Controller.OtherSpeed = Vector2.zero;
		ISingleton<GameDataManager>.Instance().Hero.Player.BehaviorState.IsUpFlying = false;
	}

	/// <summary>
	/// LiveDuration is the seconds until the attack state is cleared. SkillDuration is the extra
	/// cooldown before attacking is enabled again.
	/// </summary>
	public float LiveDuration = 0.1f;

	public float SkillDuration = 2f;

	public float GoUpSpeed = 200f;

	private Vector3 posStart;

	private bool bFirst;
}
