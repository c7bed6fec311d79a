/*
 * Typed publish/subscribe hub keyed by an event id: the listeners of one id are stored as
 * delegates of a single exact type, and Trigger invokes them in registration order. Removal is
 * deferred while that id is being dispatched. Pending removals are parked in a separate map, and
 * DoRemove applies them once dispatch ends, so the list being iterated is never shortened
 * mid-loop. Trigger skips listeners whose target is a destroyed Unity object and queues them for
 * removal the same way.
 */
namespace ZalvaNo
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    public class EventSystem<EventId>
    {
        /// <summary>
        /// Listeners per id. Every delegate in a list has the exact runtime type of the first one,
        /// and an id is removed once its list empties, so a later AddListener can register a
        /// different type for it.
        /// </summary>
        private Dictionary<EventId, List<Delegate>> _newEventDictionary = new Dictionary<EventId, List<Delegate>>();
        private Dictionary<EventId, List<Delegate>> _removeDictionary = new Dictionary<EventId, List<Delegate>>();
        /// <summary>
        /// True while Trigger is dispatching that id; DoRemove does nothing for an id marked true.
        /// </summary>
        private Dictionary<EventId, bool> _triggeringDictionary = new Dictionary<EventId, bool>();

        /// <summary>
        /// Static per closed generic type, so EventSystem&lt;int&gt; and EventSystem&lt;string&gt;
        /// each have their own logger; when it is null, errors go to Debug.LogError.
        /// </summary>
        public static Action<string> logger;
        private static void LogOut(string str)
        {
            if (EventSystem<EventId>.logger != null)
            {
                EventSystem<EventId>.logger(str);
            }
            else
            {
                Debug.LogError(str);
            }
        }
        public void AddListener<T>(EventId eventId, Action<T> action)
        {
            if (!_newEventDictionary.ContainsKey(eventId))
            {
                var newGameEvenList = new List<Delegate>(1);
                newGameEvenList.Add(action);
                _newEventDictionary.Add(eventId, newGameEvenList);
            }
            else
            {
                List<Delegate> eventList = _newEventDictionary[eventId];
                // Exact type comparison: adding an Action<int> to an id whose first listener is an
                // Action<string> throws, and so does an Action<object>, because variance is not
                // considered.
                if (action.GetType() != eventList[0].GetType())
                {
                    throw new Exception(string.Format("Add event failed, Event is {0}. Type is {1}, Type added is {2}.", eventId, eventList[0].GetType().Name, action.GetType().Name));
                }
                eventList.Add(action);
            }
        }
        public void RemoveListener<T>(EventId eventId, Action<T> action)
        {
            List<Delegate> removeActionList;
            if (_removeDictionary.TryGetValue(eventId, out removeActionList))
            {
                removeActionList.Add(action);
            }
            else
            {
                removeActionList = new List<Delegate>(1);
                removeActionList.Add(action);
                _removeDictionary.Add(eventId, removeActionList);
            }
            // Called straight away, so outside dispatch the removal takes effect now; during
            // dispatch of the same id it waits for the DoRemove call at the end of Trigger.
            DoRemove(eventId);
        }

        private void DoRemove(EventId type)
        {
            bool triggering = false;
            if (_triggeringDictionary.TryGetValue(type, out triggering))
            {
                if (triggering)
                {
                    return;
                }
            }
            List<Delegate> removeList;
            List<Delegate> eventList;
            if (_removeDictionary.TryGetValue(type, out removeList) && _newEventDictionary.TryGetValue(type, out eventList))
            {
                for (int i = 0, imax = removeList.Count; i < imax; i++)
                {
                    // List.Remove drops only the first equal delegate, so a listener added twice
                    // needs two removals.
                    eventList.Remove(removeList[i]);
                }
                if (eventList.Count == 0)
                {
                    _newEventDictionary.Remove(type);
                }
            }
            _removeDictionary.Remove(type);
        }
        /// <summary>
        /// Saves the previous triggering flag and restores it afterwards, so when a listener
        /// triggers the same id again, the inner call keeps removal deferred until the outermost
        /// dispatch ends.
        /// </summary>
        public void Trigger<T>(EventId eventId, T param)
        {
            bool wasTriggering;
            _triggeringDictionary.TryGetValue(eventId, out wasTriggering);
            _triggeringDictionary[eventId] = true;
            List<Delegate> eventList;
            if (_newEventDictionary.TryGetValue(eventId, out eventList))
            {
                List<Delegate> weakRefEventList = null;
                // imax is fixed before the loop, so listeners added during dispatch are not called
                // in this pass.
                for (int i = 0, imax = eventList.Count; i < imax; i++)
                {
                    var action = eventList[i] as Action<T>;
                    if (action != null)
                    {
                        // Static methods always run. An instance listener runs only when its
                        // target is non-null and not a destroyed Unity object, which reports
                        // Equals(null) as true.
                        if (action.Method.IsStatic ||(action.Target != null && !action.Target.Equals(null)))
                        {
                            try
                            {
                                action(param);
                            }
                            catch (Exception ex)
                            {
                                // A throwing listener is logged, and the remaining listeners still
                                // run.
                                LogOut(string.Concat(ex.Message, "\n", ex.StackTrace));
                            }
                        }
                        else
                        {
                            if (weakRefEventList == null)
                            {
                                weakRefEventList = new List<Delegate>();
                            }
                            weakRefEventList.Add(action);
                        }
                    }
                    else
                    {
                        // A listener of a type other than Action<T> throws here and stops the
                        // dispatch, for example Trigger<int> on an id holding Action<string>
                        // listeners.
                        throw new Exception("wrong paramter, the type should be" + eventList[i].GetType());
                    }
                }
                _triggeringDictionary[eventId] = wasTriggering;
                if (weakRefEventList != null)
                {
                    if (_removeDictionary.ContainsKey(eventId))
                    {
                        var clearList = _removeDictionary[eventId];
                        clearList.AddRange(weakRefEventList);
                    }
                    else
                    {
                        _removeDictionary.Add(eventId, weakRefEventList);
                    }
                }
                DoRemove(eventId);
            }
        }
    }
}
