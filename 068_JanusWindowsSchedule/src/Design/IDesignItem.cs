/*
 * Contract for an item edited at design time: it sets its tag and image, reports through
 * IsSupported which DesignItemFlags properties it handles, and lets callers add and remove Click
 * and Changed handlers in pairs.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Janus.Windows.Schedule.Design
{
    internal interface IDesignItem
    {
        [SpecialName]
        void SetTag(object value);

        bool IsSupported(DesignItemFlags flag);

        [SpecialName]
        void SetImage(Image value);

        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void AddClick(EventHandler value);
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void RemoveClick(EventHandler value);
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void AddChanged(EventHandler value);
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        void RemoveChanged(EventHandler value);
    }
}
