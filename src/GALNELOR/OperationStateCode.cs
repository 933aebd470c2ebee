namespace GALNELOR
{
    /// <summary>What a character is doing; the config data keys effects by these values.</summary>
    public enum OperationStateCode
    {
        ScMove = 1,
        ScAttack = 2,
        ScAttackHit = 3,
        ScNormalAttackHit = 4,
        ScJumpAttack = 5,
        ScMoveAttack = 6,
        ScVertigo = 7,
        ScChangeActor = 8,
    }
}
