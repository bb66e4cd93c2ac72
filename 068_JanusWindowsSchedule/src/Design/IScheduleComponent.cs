/*
 * Contract for a component attached to a Schedule via SetSchedule, whose Changed handlers are
 * added and removed through paired methods.
 */
using System;
using System.Runtime.CompilerServices;

namespace Janus.Windows.Schedule.Design
{
    internal interface IScheduleComponent
    {
        [SpecialName]
        void SetSchedule(Schedule schedule);

        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void AddChanged(EventHandler value);

        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void RemoveChanged(EventHandler value);
    }
}
