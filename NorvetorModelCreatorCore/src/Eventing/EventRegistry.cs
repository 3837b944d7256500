/*
 * Passes events to consumers within the process, keyed by the event's type argument. Registration
 * and removal lock the table. Dispatch copies the consumer list under the lock and calls the
 * consumers outside it, on the caller's thread.
 */
using System;
using System.Collections.Generic;

namespace Norvetor.ModelCreator.Core.Eventing
{
    public interface IEventRegistry
    {
        bool RegisterEventConsumer<T>(Action<T> consumer);

        bool UnregisterEventConsumer<T>(Action<T> consumer);

        void CreateEvent<T>(T e);
    }

    /// <summary>
    ///     Hands each event to the consumers registered for its type.
    /// </summary>
    public sealed class EventRegistry : IEventRegistry
    {
        private readonly Dictionary<Type, List<Delegate>> consumers = new();

        public bool RegisterEventConsumer<T>(Action<T> consumer)
        {
            lock (consumers)
            {
                if (!consumers.TryGetValue(typeof(T), out var list))
                {
                    consumers[typeof(T)] = list = new List<Delegate>();
                }

                // Delegate equality means the same method on the same target, so registering it
                // twice returns false and it still runs once per event.
                if (list.Contains(consumer))
                {
                    return false;
                }

                list.Add(consumer);
                return true;
            }
        }

        public bool UnregisterEventConsumer<T>(Action<T> consumer)
        {
            lock (consumers)
            {
                return consumers.TryGetValue(typeof(T), out var list) && list.Remove(consumer);
            }
        }

        /// <summary>
        /// Dispatch uses typeof(T), the compile-time type argument, so
        /// CreateEvent&lt;AbstractEvent&gt; reaches only AbstractEvent consumers. Because the
        /// snapshot is taken first, a consumer may register, unregister or raise events without
        /// deadlock, and such changes apply from the next event. An exception from one consumer
        /// stops the rest and reaches the caller.
        /// </summary>
        public void CreateEvent<T>(T e)
        {
            Delegate[] targets;
            lock (consumers)
            {
                targets = consumers.TryGetValue(typeof(T), out var list) ? list.ToArray() : Array.Empty<Delegate>();
            }

            foreach (Action<T> consumer in targets)
            {
                consumer(e);
            }
        }
    }
}
