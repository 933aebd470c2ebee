/// <summary>
/// Holds the string keys for character actions as shared static readonly fields, so callers pass
/// one spelling instead of retyping literals. Because these are readonly fields rather than const,
/// they cannot be used as case labels in a switch. Most values equal their field names, but several
/// do not, and two fields share one value, so go by the value when tracing which action a key
/// selects.
/// </summary>
public class ActionHelper
{
    public static readonly string Jump = "Jump";
    public static readonly string AirIdle = "AirIdle";
    public static readonly string JumpEnd = "JumpEnd";
    public static readonly string AirAttack = "AirAttack";
    public static readonly string AirAttackStart = "AirAttackStart";
    public static readonly string AirAttacking = "AirAttacking";
    public static readonly string AirAttackEnd = "AirAttackEnd";
    public static readonly string MovingAttackStart = "MovingAttackStart";
    public static readonly string Attacking = "Attacking";
    public static readonly string MovingAttackEnd = "MovingAttackEnd";
    public static readonly string Change = "Change";
    public static readonly string Dead = "Dead";
    public static readonly string Hit = "Hit";
    public static readonly string Push = "Push";
    public static readonly string Dash = "Dash";
    public static readonly string Win = "Win";
    public static readonly string LongIdle = "LongIdle";
    public static readonly string MoveAttack = "MoveAttack";
    public static readonly string JumpAttack = "JumpAttack";
    public static readonly string SwingStart = "SwingStart";
    public static readonly string Swinging = "Swinging";
    public static readonly string SwingEnd = "SwingEnd";
    public static readonly string Flying = "Flying";
    /// <summary>
    /// Attack1 and Attack2 hold the numbered values "Attack1_1" and "Attack1_2". These match the
    /// suffixes of the bear boss attack names built in SequencerHelper.
    /// </summary>
    public static readonly string Attack1 = "Attack1_1";
    public static readonly string Attack2 = "Attack1_2";
    /// <summary>
    /// The three Dash fields hold "Attack2_n" values, not "Dash". Dash2's "Attack2_2" is the suffix
    /// used by the bear Move sequencer name.
    /// </summary>
    public static readonly string Dash1 = "Attack2_1";
    public static readonly string Dash2 = "Attack2_2";
    public static readonly string Dash3 = "Attack2_3";
    /// <summary>
    /// IsDead and Die both hold "Die", so comparing a key against either gives the same result.
    /// Dead holds the different value "Dead".
    /// </summary>
    public static readonly string IsDead = "Die";
    public static readonly string Dizzy1 = "Dizzy_1";
    public static readonly string Dizzy2 = "Dizzy_2";
    public static readonly string Dizzy3 = "Dizzy_3";
    public static readonly string Start = "Start";
    public static readonly string Reset = "Reset";
    public static readonly string Attack = "Attack";
    public static readonly string Die  = "Die";
    public static readonly string Into = "Into";
    public static readonly string Out = "Out";
    public static readonly string Parry = "Parry";
    public static readonly string Taunt = "Taunt";
    public static readonly string DoubleInto = "DoubleInto";
    public static readonly string DoubleOut = "DoubleOut";
}
