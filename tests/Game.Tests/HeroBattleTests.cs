using System.Collections.Generic;
using System.Linq;
using GALNELOR;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>
/// The heroes with attacks of their own in level 1, whose map holds two enemies near the start, in
/// this order: one on the ground at x 110-170, in the shots' way, and one in the air above the
/// hero's head at x 50-110, y 110-210. The hero stands at x 0, facing right.
/// </summary>
public class HeroBattleTests
{
	// The hero owned and put in its type's place of the team, as the hero screen's Use does; level 1
	// from the level map; the hero brought into play with the HUD's Change, as a player would.
	internal static List<EnemyObject> PlayLevelOneWith(int nHeroID)
	{
		Player.ToMainMenu();
		UserInfoMgr user = ISingleton<UserInfoMgr>.Instance();
		user.SetHeroOwnInfo(nHeroID, new HeroOwnInfo { nHeroID = nHeroID, bGet = true });
		int nPlace = (int)ISingleton<SelectHeroConfigMgr>.Instance().GetSelectHeroConfigByHeroID(nHeroID).eHeroType;
		int[] team = user.GetUsingHeroArray();
		team[nPlace] = nHeroID;
		user.SetUsingHeroArray(team);
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		GameScene.Run(3f);
		for (int i = 0; i < nPlace; i++)
		{
			Press("BtnChange");
		}
		GameScene.Run(0.5f);
		Assert.Equal(nHeroID, Hero.Model.Id);
		return ISingleton<GameObjectManager>.Instance().GetObjectList().OfType<EnemyObject>().ToList();
	}

	// The names of the sequences played from now on.
	private static List<string> RecordSequences()
	{
		List<string> names = new List<string>();
		Messenger.AddListener<ISequencer>(seq => names.Add(((Sequencer)seq).sequencer.name), GALNELOR.SystemEventType.EN_SEQUENCER_EVENTS);
		return names;
	}

	[Fact]
	public void LittleRedCapsStoneFallsOnBothEnemiesSetsAchievement42AndPlaysItsLandingEffect()
	{
		List<EnemyObject> enemies = PlayLevelOneWith(1003);
		Press("BtnAttack");
		GameScene.Run(0.15f);
		Transform stone = Find("LittleRedCapProjectile(Clone)");
		Assert.NotNull(stone);
		Assert.All(enemies, e => Assert.True(e.IsDelete));
		Assert.Equal(200, ISingleton<GameDataManager>.Instance().GetScore());
		Assert.Equal(AchievementGetType.kCanGet, ISingleton<UserInfoMgr>.Instance().GetAchievementState(42));

		GameScene.Run(0.5f);
		Assert.Equal(0f, stone.position.y, 1);
		Assert.True(stone.position.x > 80f);
		Transform fx = Find("fx_lrc_summon_ground(Clone)");
		Assert.NotNull(fx);
		Assert.Equal(stone.position.x, fx.position.x, 1);
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		GameScene.Run(2f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);
		Assert.Equal("200", Player.Text(kHud + "TopLeft/Score"));
	}

	[Fact]
	public void CandyAnniePlaysHerAttackAndEachCandyLandsInABombThatKillsWhatItHolds()
	{
		List<EnemyObject> enemies = PlayLevelOneWith(1004);
		List<string> sequences = RecordSequences();
		Press("BtnAttack");
		Assert.Equal(FSMStateSet.Launching, Hero.CurrentFSMState);
		Transform candy = Find("CandyAnnieProjectile(Clone)");
		Assert.NotNull(candy);
		GameScene.Run(2 * GameScene.FrameTime);
		Assert.Equal(new[] { "fx_ch_an_Attack(Clone)" }, sequences);
		Assert.True(candy.position.x > 60f && candy.position.y > 50f);

		GameScene.Run(0.2f);
		Assert.All(enemies, e => Assert.True(e.IsDelete));
		Assert.Null(Find("CandyAnnieProjectile(Clone)"));
		Assert.NotNull(Find("fx_candy_bomb(Clone)"));
		Assert.Equal(200, ISingleton<GameDataManager>.Instance().GetScore());
		GameScene.Run(2f);
		Assert.Equal("200", Player.Text(kHud + "TopLeft/Score"));

		// Two candies in the air at once, with a skill that cools down in 0.1 s: each lands in a bomb
		// of its own.
		Hero.Obj.GetComponentInChildren<CandyAnnieSkill>().SkillDuration = 0.1f;
		Press("BtnAttack");
		GameScene.Run(0.2f);
		Press("BtnAttack");
		Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "CandyAnnieProjectile(Clone)"));
		GameScene.Run(0.9f);
		Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "fx_candy_bomb(Clone)"));
	}

	[Fact]
	public void PeterPanPlaysHisAttackAndHisShotKillsTheEnemyInItsWay()
	{
		List<EnemyObject> enemies = PlayLevelOneWith(1005);
		List<string> sequences = RecordSequences();
		Press("BtnAttack");
		GameScene.Run(0.2f);
		Assert.Equal(new[] { "fx_ch_pt_Attack(Clone)" }, sequences);
		Assert.True(enemies[0].IsDelete);
		Assert.False(enemies[1].IsDelete);
		Assert.Null(Find("PeterPanProjectile(Clone)"));
		Assert.Equal(100, ISingleton<GameDataManager>.Instance().GetScore());
		GameScene.Run(2f);
		Assert.Equal("100", Player.Text(kHud + "TopLeft/Score"));

		// A shot with no time to live is left to what it hits, not destroyed by its timer.
		PeterPanProjectile prefab = Hero.Obj.GetComponentInChildren<PeterPanSkill>().Projectile;
		float fTimeToLive = prefab.TimeToLive;
		prefab.TimeToLive = 0f;
		Press("BtnAttack");
		prefab.TimeToLive = fTimeToLive;
		Assert.NotNull(Find("PeterPanProjectile(Clone)"));
	}

	[Fact]
	public void NinjaFrogsShotKillsTheEnemyAndTheNextFliesOnToTellTheTrapWhoseShotItWas()
	{
		List<EnemyObject> enemies = PlayLevelOneWith(1012);
		List<string> sequences = RecordSequences();
		Press("BtnAttack");
		GameScene.Run(0.2f);
		// 1012 has no HeroType, so its attack has no sequence name.
		Assert.Empty(sequences);
		Assert.True(enemies[0].IsDelete);
		Assert.Equal(100, ISingleton<GameDataManager>.Instance().GetScore());

		List<KeyValuePair<NatureObject, HeroObject>> told = new List<KeyValuePair<NatureObject, HeroObject>>();
		Messenger.AddListener<NatureObject, HeroObject>((n, h) => told.Add(new KeyValuePair<NatureObject, HeroObject>(n, h)), SystemEventType.EN_SEND_AI_COLLISIONEVENT_TO_NATUREOBJECT);
		GameScene.Run(2f);
		Press("BtnAttack");
		GameScene.Run(0.3f);
		Transform shot = Find("NinjaFrogProjectile(Clone)");
		Assert.True(shot.position.x > 200f);
		GameScene.Run(0.5f);
		Assert.Null(Find("NinjaFrogProjectile(Clone)"));
		Assert.Single(told);
		Assert.Equal("Nature_Trap(Clone)", told[0].Key.Obj.name);
		Assert.Same(Hero, told[0].Value);
		Assert.Equal(100, ISingleton<GameDataManager>.Instance().GetScore());
	}

	[Fact]
	public void AladdinFliesHitsTheEnemyInFrontGetsHisAttackBackAfterItsTimeAndARunningAttackSetsAchievement44()
	{
		List<EnemyObject> enemies = PlayLevelOneWith(1009);
		List<string> sequences = RecordSequences();
		Hold("BtnRight", true);
		GameScene.Run(0.2f);
		Press("BtnAttack");
		Assert.Equal(FSMStateSet.AirLaunch, Hero.CurrentFSMState);
		Assert.True(Hero.Player.BehaviorState.Attacking && Hero.Player.BehaviorState.IsIgnoreGravity);

		// While the attack lasts, jump steers the flight upward.
		GameScene.Run(0.1f);
		Hold("BtnJump", true);
		Assert.True(Hero.Player.BehaviorState.IsUpFlying);
		Assert.Equal(200f, Hero.Controller.OtherSpeed.y);
		GameScene.Run(0.1f);
		Hold("BtnJump", false);
		Assert.False(Hero.Player.BehaviorState.IsUpFlying);
		Assert.Equal(0f, Hero.Controller.OtherSpeed.y);
		Assert.True(Hero.Obj.transform.position.y > 50f);
		Assert.Equal(new[] { "fx_ch_aladdin_Attack(Clone)" }, sequences);
		Press("BtnAttack");
		GameScene.Run(GameScene.FrameTime);
		Assert.Single(sequences);
		GameScene.Run(0.4f);
		Assert.False(Hero.Player.BehaviorState.Attacking || Hero.Player.BehaviorState.IsIgnoreGravity);
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		Assert.Equal(AchievementGetType.kNoGet, ISingleton<UserInfoMgr>.Instance().GetAchievementState(44));

		GameScene.Run(1.9f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);
		Assert.True(Hero.Obj.transform.position.x > 500f);
		Assert.Equal(AchievementGetType.kCanGet, ISingleton<UserInfoMgr>.Instance().GetAchievementState(44));
		Assert.True(enemies[0].IsDelete);
		Assert.False(enemies[1].IsDelete);
		Assert.Equal(100, ISingleton<GameDataManager>.Instance().GetScore());
	}

	// The hero's state machine: the attack state follows what the hero does (standing, running, in
	// the air); a second attack is refused while one runs; the skill, not the launch's end, gives the
	// permission back after its SkillDuration.
	[Fact]
	public void TheAttackStateFollowsTheHeroAndTheSkillGivesTheAttackBackAfterItsTime()
	{
		PlayLevelOneWith(1005);
		List<string> sequences = RecordSequences();
		int nAttacks = 0;
		Messenger.AddListener(new Callback(() => nAttacks++), SystemEventType.EN_HERO_ATTACK);
		Press("BtnAttack");
		Press("BtnAttack");
		Assert.Equal(1, nAttacks);
		Assert.Equal(FSMStateSet.Launching, Hero.CurrentFSMState);
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		GameScene.Run(0.4f);
		Assert.Equal(FSMStateSet.Idle, Hero.CurrentFSMState);
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		GameScene.Run(1.7f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);

		Hold("BtnRight", true);
		GameScene.Run(0.2f);
		Press("BtnAttack");
		Assert.Equal(FSMStateSet.MoveLaunch, Hero.CurrentFSMState);
		GameScene.Run(0.1f);
		Assert.Equal(FSMStateSet.Move, Hero.CurrentFSMState);
		Hold("BtnRight", false);
		GameScene.Run(2f);

		Press("BtnJump");
		GameScene.Run(0.1f);
		Press("BtnAttack");
		Assert.Equal(FSMStateSet.AirLaunch, Hero.CurrentFSMState);
		GameScene.Run(1f);
		Assert.Equal(FSMStateSet.Idle, Hero.CurrentFSMState);
		Assert.Equal(new[] { "fx_ch_pt_Attack(Clone)", "fx_ch_pt_MoveAttack(Clone)", "fx_ch_pt_AirAttack(Clone)" }, sequences);
		Assert.Equal(3, nAttacks);
	}

}
