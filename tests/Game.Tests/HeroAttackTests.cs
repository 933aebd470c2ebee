using System.Collections.Generic;
using System.Linq;
using GALNELOR;
using UnityEngine;
using Xunit;
using static Battle;

/// <summary>
/// Level 1 as in HeroBattleTests: an enemy on the ground at x 110-170, one in the air above the
/// hero's head, the trap at x 550-650, stars from x 1000. The hero stands at x 0, facing right;
/// the new player's team is 1001, 1002, 1003.
/// </summary>
public class HeroAttackTests
{
	private static int Score()
	{
		return ISingleton<GameDataManager>.Instance().GetScore();
	}

	// Every hero without a skill of its own: its attack sequence hits the enemy in front.
	[Theory]
	[InlineData(1001)]
	[InlineData(1002)]
	[InlineData(1006)]
	[InlineData(1007)]
	[InlineData(1008)]
	[InlineData(1010)]
	[InlineData(1011)]
	public void AHeroWithoutASkillKillsTheEnemyInReachWithItsAttackSequence(int nHeroID)
	{
		List<EnemyObject> enemies = HeroBattleTests.PlayLevelOneWith(nHeroID);
		Press("BtnAttack");
		GameScene.Run(0.1f);
		Assert.True(enemies[0].IsDelete);
		Assert.False(enemies[1].IsDelete);
		Assert.Equal(100, Score());
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		GameScene.Run(0.3f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);
	}

	[Fact]
	public void PeterPanFliesWhileJumpIsHeldAndFallsWhenItIsLetGo()
	{
		HeroBattleTests.PlayLevelOneWith(1005);
		Hold("BtnJump", true);
		GameScene.Run(1.5f);
		Assert.Equal(FSMStateSet.Flying, Hero.CurrentFSMState);
		Assert.True(Hero.Obj.transform.position.y > 100f);
		Hold("BtnJump", false);
		GameScene.Run(0.6f);
		Assert.True(Hero.Controller.State.IsGrounded);
		Assert.Equal(FSMStateSet.Idle, Hero.CurrentFSMState);
	}

	// Little Red Cap's stone thrown to the left, away from the enemies; changed out during the
	// skill's cooldown and back in, she attacks again.
	[Fact]
	public void AHeroChangedOutDuringItsSkillsCooldownAttacksWhenItIsBack()
	{
		List<EnemyObject> enemies = HeroBattleTests.PlayLevelOneWith(1003);
		Press("BtnLeft");
		Press("BtnAttack");
		GameScene.Run(0.5f);
		Press("BtnChange");
		GameScene.Run(3f);
		Press("BtnChange");
		Press("BtnChange");
		Assert.Equal(1003, Hero.Model.Id);
		Press("BtnRight");
		Press("BtnAttack");
		GameScene.Run(0.5f);
		Assert.All(enemies, e => Assert.True(e.IsDelete));
		Assert.Equal(200, Score());
	}

	[Fact]
	public void AHeroChangedInWhileADirectionIsHeldRunsOn()
	{
		HeroBattleTests.PlayLevelOneWith(1001);
		Hold("BtnRight", true);
		GameScene.Run(0.2f);
		Press("BtnChange");
		Assert.Equal(1002, Hero.Model.Id);
		float fX = Hero.Obj.transform.position.x;
		GameScene.Run(0.5f);
		Assert.True(Hero.Obj.transform.position.x > fX + 100f);
	}

	// The hero stops before the trap; the first star, 520 away, comes to it and is picked up.
	[Fact]
	public void TheMagnetBringsTheStarsInReachToTheHero()
	{
		Player.ToMainMenu();
		ISingleton<UserInfoMgr>.Instance().GetPropInfo(2).nNum = 1; // bought in the shop
		Player.Click("SelectLevelPanel(Clone)/Widget/SelectLevel/Level1");
		GameScene.Run(3f);
		Hold("BtnRight", true);
		GameScene.Run(1.6f);
		Hold("BtnRight", false);
		Assert.Equal(0, ISingleton<GameDataManager>.Instance().Star);
		Press("BtnMegnet");
		GameScene.Run(1f);
		Assert.Equal(1, ISingleton<GameDataManager>.Instance().Star);
		Assert.Equal(0, ISingleton<UserInfoMgr>.Instance().GetPropInfo(2).nNum);
	}
}
