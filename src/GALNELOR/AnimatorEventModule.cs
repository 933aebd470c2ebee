/*
 * Relays character animation moments as Messenger broadcasts. Start picks the character object
 * that the messages carry. Each public method sends one message under its constant name with that
 * object, and two of them add a skill id or a false flag. ShowAnimEnd sends its message with no
 * argument.
 */
using UnityEngine;
namespace GALNELOR
{
    public class AnimatorEventModule : MonoBehaviour
    {
        /// <summary>
        /// These strings are the message names. A broadcaster and its listeners, such as
        /// EffectManager, must use the same constant for a message to arrive.
        /// </summary>
        public static readonly string OnCharacterMoveStart = "OnCharacterMoveStart";
        public static readonly string OnCharacterAttackStart = "OnCharacterAttackStart";
        public static readonly string OnCharacterHitStart = "OnCharacterHitStart";
        public static readonly string OnCharacterAttackResponse = "OnCharacterAttackResponse";
        public static readonly string OnCharacterStartIdle = "OnCharacterStartIdle";
        public static readonly string OnCharacterStartJump = "OnCharacterStartJump";
        public static readonly string OnCharacterJumpDownAttack = "OnCharacterJumpDownAttack";
        public static readonly string OnCharacterSkillStart = "OnCharacterSkillStart";
        public static readonly string OnCharacterJumpAttack = "OnCharacterJumpAttack";
        public static readonly string OnCharacterMoveAttack = "OnCharacterMoveAttack";
        public static readonly string OnCharacterChange = "OnCharacterChange";
        public static readonly string OnVertigotStart = "OnVertigotStart";
        public static readonly string OnShowAnimEnd = "ShowAnimEnd";

        protected GameObject root;
        /// <summary>
        /// root is the parent when the parent is tagged Hero, otherwise this object when it is
        /// tagged Enemy. For any other tags it stays null, and every broadcast then carries null.
        /// </summary>
        void Start()
        {
            if (transform.parent.gameObject.tag == "Hero")
            {
                root = transform.parent.gameObject;
            }
            else if (gameObject.tag == "Enemy")
            {
                root = gameObject;
            }
        }

        public void CharacterMoveStart()
        {
            Messenger.Broadcast<GameObject>(OnCharacterMoveStart, root);
        }

        public void CharacterAttackStart()
        {
            Messenger.Broadcast<GameObject>(OnCharacterAttackStart, root);
        }

        public void CharacterHitStart()
        {
            Messenger.Broadcast<GameObject>(OnCharacterHitStart, root);
        }

        public void CharacterStartIdle()
        {
            Messenger.Broadcast<GameObject>(OnCharacterStartIdle, root);
        }

        public void CharacterStartJump()
        {
            Messenger.Broadcast<GameObject>(OnCharacterStartJump, root);
        }

        public void CharacterStartSkill(int skillId)
        {
            Messenger.Broadcast<GameObject, int>(OnCharacterSkillStart, root, skillId);
        }

        public void CharacterJumpAttack()
        {
            Messenger.Broadcast<GameObject>(OnCharacterJumpAttack, root);
        }

        public void CharacterMoveAttack()
        {
            Messenger.Broadcast<GameObject>(OnCharacterMoveAttack, root);
        }

        public void CharacterChange()
        {
            Messenger.Broadcast<GameObject>(OnCharacterChange, root);
        }

        /// <summary>
        /// Always sends false, which EffectManager's OnVertigo reads as play rather than stop.
        /// </summary>
        public void VertigotStart()
        {
            Messenger.Broadcast<GameObject, bool>(OnVertigotStart, root, false);
        }

        public void ShowAnimEnd()
        {
            Messenger.Broadcast(OnShowAnimEnd);
        }
    }
}
