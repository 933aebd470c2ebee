/*
 * Enums naming the heroes and the actions of heroes, the bear, susliks and the witch; only
 * HeroType sets its values, and the others count up from 0 in declaration order.
 */
namespace GALNELOR
{
    /// <summary>The heroes, valued as their model id less 1000 (SequencerHelper.GetHeroType).</summary>
    public enum HeroType
    {
        /// <summary>
        /// Model 1001 gives 1001 - 1000 = 1, pino, in GameControl.CreateHero.
        /// </summary>
        pino = 1,
        puss = 2,
        redcap = 3,
        candy = 4,
        peter = 5,
        queen = 6,
        god = 7,
        christmas = 8,
        aladdin = 9,
        olaf = 10,
        /// <summary>
        /// GameControl.CreateHero also handles 12 (model 1012), a value with no name here.
        /// </summary>
        troubleBear = 11,
    }

    /// <summary>The hero actions that have an effect sequence (SequencerHelper.GetHeroSequencerName).</summary>
    public enum SequencerHeroType
    {
        Attack,
        Hit,
        JumpEnd,
        Move,
        Change,
        Win,
        AirAttack,
        AirAttackEnd,
        LongIdle,
        MoveAttack,
    }

    public enum SequencerBearType
    {
        Attack1,
        Attack2,
        Move,
        Slowdown,
        Born,
        Hit,
        Vertigo,
        Dead,
    }

    public enum SequencerSusliksType
    {
        WarriorAttack,
        In,
        Out,
        Defence,
    }

    public enum SequencerWitchType
    {
        Born,
        Attack,
        LaserAttack,
        InkAttack,
        FountainAttack,
        Dead,
        Fly,
        Hit,
        Idle,
    }
}
