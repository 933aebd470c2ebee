namespace GALNELOR
{
    /// <summary>
    /// A state machine of one BaseObject (FSM&lt;T&gt;): its states reach the owner through it.
    /// </summary>
    public interface IFSM
    {
        BaseObject Owner { get; }
    }

    /// <summary>
    /// A state of an FSM. Verify tells whether the context lets the state be entered; Enter and
    /// Exit bracket it; Process runs on every tick; Start reports the start phase done; End asks
    /// the state to finish and reports true once it has, after which the owner exits it.
    /// </summary>
    public interface IFSMState
    {
        bool Verify(IFSMContext context);

        void Enter(IFSMContext context);

        void Exit(IFSMContext context);

        void Process(IFSMContext context);

        bool Start(IFSMContext context);

        bool End(IFSMContext context);
    }

    /// <summary>
    /// What a state is entered with. Interrupt tells whether it may cut the current state short.
    /// </summary>
    public interface IFSMContext
    {
        bool Interrupt();
    }
}
