// The program's own state machine: named sinks, each running one state at a time; a state hands its enter/update/quit
// to a listener. UpdateControllerEx drives the hot-update flow with it.
using System.Collections.Generic;

namespace StateMachine
{
    namespace GameStatePredependency
    {
        /// <summary>
        /// Every hook does nothing by default, so a listener overrides only the ones it needs.
        /// </summary>
        public abstract class IGameStateListner
        {
            public virtual void OnStateEnter(StateMachineState pCurState)
            {
            }

            public virtual void OnStateQuit(StateMachineState pCurState)
            {
            }

            public virtual void OnStateUpdate(StateMachineState pCurState, float elapseTime)
            {
            }

            public virtual void Free()
            {
            }
        }
    }

    public class StateMachineState
    {
        private readonly string m_name;
        private readonly string m_sink_name;
        private GameStatePredependency.IGameStateListner m_listener;
        /// <summary>
        /// This is false by default: ChangeStateForce to the state already running is refused until
        /// SetStateCanReEnter(true) is called.
        /// </summary>
        private bool m_can_reenter = false;

        public StateMachineState(string name, string sinkName)
        {
            m_name = name;
            m_sink_name = sinkName;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string SinkName
        {
            get { return m_sink_name; }
        }

        public bool CanReEnter
        {
            get { return m_can_reenter; }
        }

        /// <summary>
        /// The setters return the state itself, so creation and setup can be chained in one
        /// expression.
        /// </summary>
        public StateMachineState SetCallbackAsCListner(GameStatePredependency.IGameStateListner listener)
        {
            m_listener = listener;
            return this;
        }

        public StateMachineState SetStateCanReEnter(bool canReEnter)
        {
            m_can_reenter = canReEnter;
            return this;
        }

        internal void Enter()
        {
            // A state without a listener still takes its place in a sink; its Enter, Quit and
            // Update simply do nothing.
            if (m_listener != null)
            {
                m_listener.OnStateEnter(this);
            }
        }

        internal void Quit()
        {
            if (m_listener != null)
            {
                m_listener.OnStateQuit(this);
            }
        }

        internal void Update(float deltaTime)
        {
            if (m_listener != null)
            {
                m_listener.OnStateUpdate(this, deltaTime);
            }
        }
    }

    public class GameStateMachine
    {
        private class Sink
        {
            public StateMachineState current;
        }

        private readonly Dictionary<string, Sink> m_sinks = new Dictionary<string, Sink>();
        /// <summary>
        /// This list keeps creation order, which Dictionary enumeration does not promise, so Update
        /// visits sinks in the order they were created.
        /// </summary>
        private readonly List<string> m_sink_order = new List<string>();
        private readonly Dictionary<string, StateMachineState> m_states = new Dictionary<string, StateMachineState>();

        public void CreateSink(string sinkName)
        {
            // Creating a sink that already exists does nothing, so the state it is running is
            // kept.
            if (!m_sinks.ContainsKey(sinkName))
            {
                m_sinks.Add(sinkName, new Sink());
                m_sink_order.Add(sinkName);
            }
        }

        public StateMachineState CreateNormalState(string stateName, string sinkName)
        {
            CreateSink(sinkName);
            StateMachineState state = new StateMachineState(stateName, sinkName);
            // State names are unique across all sinks: a second state with the same name replaces
            // the first in the lookup, while a sink already running the old object keeps it.
            m_states[stateName] = state;
            return state;
        }

        // Leaves the sink's current state and enters this one, whatever the current state is. Entering the state
        // that runs already only happens when it can re-enter.
        public bool ChangeStateForce(string stateName)
        {
            StateMachineState state;
            if (!m_states.TryGetValue(stateName, out state))
            {
                QLog.LogError("GameStateMachine: no state {0}", stateName);
                return false;
            }
            // This lookup cannot miss, because CreateNormalState creates the sink before it
            // registers the state.
            Sink sink = m_sinks[state.SinkName];
            StateMachineState old = sink.current;
            if (old == state && !state.CanReEnter)
            {
                return false;
            }
            // current is set before the old state's Quit runs, so the old state's quit hook
            // already sees the new state as the running one.
            sink.current = state;
            if (old != null)
            {
                old.Quit();
            }
            // If old.Quit itself switched this sink to another state, this state is not entered,
            // yet true is still returned; for example, with A running, a change to B whose A-quit
            // switches to C leaves C running and B never entered.
            if (sink.current == state)
            {
                state.Enter();
            }
            return true;
        }

        // Name of the state the sink runs, or "" when none.
        public string GetSinkRunState(string sinkName)
        {
            Sink sink;
            if (m_sinks.TryGetValue(sinkName, out sink) && sink.current != null)
            {
                return sink.current.Name;
            }
            // An unknown sink and a sink with no current state both return an empty string.
            return string.Empty;
        }

        public void Update(float deltaTime)
        {
            // Each call ticks every sink once, and each sink's current state receives the same
            // deltaTime.
            for (int i = 0; i < m_sink_order.Count; ++i)
            {
                StateMachineState state = m_sinks[m_sink_order[i]].current;
                if (state != null)
                {
                    state.Update(deltaTime);
                }
            }
        }
    }
}
