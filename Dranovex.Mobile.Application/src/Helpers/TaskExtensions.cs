/*
 * Wraps actions of one to three arguments so that a burst of calls runs only the last one, after a
 * quiet delay of 300 ms by default. Each returned wrapper keeps its own counter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dranovex.Mobile.Application.Helpers
{
    public static class TaskExtensions
    {
       public static Action<T1> Debounce<T1>(this Action<T1> action, int milliseconds = 300)
       {
           var last = 0;
           return arg1 =>
           {
               // Every call bumps the counter and runs only if no later call has bumped it when
               // its delay ends. With calls at 0, 100 and 200 ms and a 300 ms delay, the action
               // runs once, near 500 ms, with the third call's argument.
               var current = Interlocked.Increment(ref last);
               Task.Delay(milliseconds).ContinueWith(task =>
               {
                   if (current == last) action(arg1);
               });
           };
       }

       public static Action<T1, T2> Debounce<T1, T2>(this Action<T1, T2> action, int milliseconds = 300)
       {
           var last = 0;
           return (arg1, arg2) =>
           {
               var current = Interlocked.Increment(ref last);
               Task.Delay(milliseconds).ContinueWith(task =>
               {
                   if (current == last) action(arg1, arg2);
               });
           };
       }

       public static Action<T1, T2, T3> Debounce<T1, T2, T3>(this Action<T1, T2, T3> action, int milliseconds = 300)
       {
           var last = 0;
           return (arg1, arg2, arg3) =>
           {
               var current = Interlocked.Increment(ref last);
               Task.Delay(milliseconds).ContinueWith(task =>
               {
                   if (current == last) action(arg1, arg2, arg3);
               });
           };
       }
    }
}
