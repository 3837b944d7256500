/*
 * Runs work on a dedicated single-threaded-apartment thread and reports its end through a task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norvetor.ModelCreator.Core.Helpers
{
    public static class SystemHelper
    {
        /// <summary>
        ///     Runs the action on a new single-threaded-apartment thread, as WPF objects need.
        /// </summary>
        public static Task RunSTATask(Action action)
        {
            // The task completes when the action returns and faults with its exception if it
            // throws, so awaiting it rethrows on the caller's side.
            var completion = new TaskCompletionSource();
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                    completion.SetResult();
                }
                catch (Exception e)
                {
                    completion.SetException(e);
                }
            });
            // The apartment has to be set before Start for it to apply to the new thread.
            thread.TrySetApartmentState(ApartmentState.STA);
            thread.Start();
            return completion.Task;
        }
    }
}
