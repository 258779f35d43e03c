/*
 * Races a task against Task.Delay and throws WebException if the delay finishes first; the raced
 * task is not cancelled and keeps running.
 */
using System;
using System.Threading.Tasks;


namespace GarviDor.Core.Extentions
{
    public static class WebRequestExtention
    {
        public static async Task Timeout(this Task task, TimeSpan timeout)
        {
            var delay = Task.Delay(timeout);
            var winner = await Task.WhenAny(task, delay);
            if (winner == delay) throw new System.Net.WebException();
        }


        public static async Task<T> Timeout<T>(this Task<T> task, TimeSpan timeout)
        {
            // A task that faults in time wins the race without throwing, so this second await
            // surfaces its result or exception.
            await ((Task)task).Timeout(timeout);
            return await task;
        }
    }
}
