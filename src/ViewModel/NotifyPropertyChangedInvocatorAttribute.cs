/*
 * Declares an attribute type with no members beyond its empty constructor.
 */
using System;

namespace BrivaNia.ViewModel
{
    internal class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }
    }
}
