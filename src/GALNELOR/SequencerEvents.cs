/*
 * Defines the string IDs for sequencer events as static readonly fields. Several values insert
 * "Seq" after "On" where the field name does not, so match on the value, not the name.
 */
namespace GALNELOR
{
    /// <summary>
    /// Sequencer Event ID.
    /// </summary>
    public static class SequencerEvents
    {
        public static readonly string OnSetup = "OnSetup";

        public static readonly string OnEntityEnter = "OnSeqEntityEnter";

        public static readonly string OnEntityExit = "OnSeqEntityExit";

        public static readonly string OnDestroy = "OnSeqDestroy";

        public static readonly string PlaySequencerOnTarget = "PlaySequencerOnTarget";

        public static readonly string OnResponseProcess = "OnResponseProcess";

        public static readonly string OnResponseDone = "OnResponseDone";

        public static readonly string OnSummonSkill = "OnSummonSkill";
    }
}
