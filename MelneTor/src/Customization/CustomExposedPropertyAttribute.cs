using System;

namespace AppLogicBaseCustomization
{
    /// <summary>
    /// Marks an application logic property whose value customizations may read, under the given
    /// name. With screen IDs the value is offered on those screens only, otherwise on all.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CustomExposedPropertyAttribute : Attribute
    {
        public CustomExposedPropertyAttribute(string name)
        {
            Name = name;
        }

        public CustomExposedPropertyAttribute(string name, string[] screenIDs)
        {
            Name = name;
            ScreenIDs = screenIDs;
        }

        public string Name { get; private set; }
        public string[] ScreenIDs { get; private set; }
    }

    /// <summary>
    /// Names the screen event (control and event name) that an event handler method serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BXAttributeEventAttribute : Attribute
    {
        public BXAttributeEventAttribute(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; private set; }
    }
}
