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
	// Level 1 with nHeroID owned and in its type's place, brought into play with the HUD's Change.
	private static List<EnemyObject> PlayLevelOneWith(int nHeroID)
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
		List<EnemyObject> enemies = PlayLevelOneWith(nHeroID);
		Press("BtnAttack");
		GameScene.Run(0.1f);
		Assert.True(enemies[0].IsDelete);
		Assert.False(enemies[1].IsDelete);
		Assert.Equal(100, Score());
		Assert.False(Hero.Player.Permissions.AttackEnabled);
		GameScene.Run(0.3f);
		Assert.True(Hero.Player.Permissions.AttackEnabled);
	}
}
