/*
 * Keeps one listener alive for sequencer-setup events. Initialize replaces any existing instance,
 * removing the old subscription first so the handler is never registered twice. Uninitialize drops
 * it. Each EN_SEQUENCER_EVENTS broadcast carrying an ISequencer is passed to
 * USSequencerEventBase.Setup.
 */
using UnityEngine;
using WellFired.Shared;

namespace GALNELOR {
    public class ModuleAgents
    {
        /// <summary>
        /// The only live instance. Its instance methods are the delegates registered with
        /// Messenger.
        /// </summary>
        static ModuleAgents agents;

        //========================================================================
        // MARK: 初始化
        //------------------------------------------------------------------------
        public static void Initialize()
        {
            // Unsubscribing the previous instance first keeps repeated Initialize calls from
            // stacking handlers.
            if (agents != null)
                agents.RemoveObservers();
            agents = new ModuleAgents();
            agents.AddObservers();
        }

        //========================================================================
        // MARK: 逆初始化
        //------------------------------------------------------------------------
        public static void Uninitialize()
        {
            // A second call finds agents null and does nothing.
            if (agents != null) {
                agents.RemoveObservers();
                agents = null;
            }
        }

        //========================================================================
        // MARK: 添加事件监听
        //------------------------------------------------------------------------
        void AddObservers()
        {
            Messenger.AddListener<GALNELOR.ISequencer>(OnSetupSequencer,
                            GALNELOR.SystemEventType.EN_SEQUENCER_EVENTS);
        }

        //========================================================================
        // MARK: 移除事件监听
        //------------------------------------------------------------------------
        void RemoveObservers()
        {
            // Removal passes this instance's own method, matching the delegate AddObservers
            // registered.
            Messenger.RemoveListener<GALNELOR.ISequencer>(OnSetupSequencer,
                             GALNELOR.SystemEventType.EN_SEQUENCER_EVENTS);
        }

        //========================================================================
        // MARK: 初始化序列管理器
        //------------------------------------------------------------------------
        void OnSetupSequencer(GALNELOR.ISequencer seq)
        {
            // Runs once for every broadcast, so a sequencer sent twice is set up twice.
            USSequencerEventBase.Setup(seq);
        }
    }
}
