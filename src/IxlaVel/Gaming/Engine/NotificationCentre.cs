using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Name-based messages between the scripts: an observer registers a name, and posting that
    /// name calls the observer's own method of the same name (private ones too), SendMessage-style.
    /// </summary>
    public static class NotificationCentre
    {
        #region Members (Private)

        private static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

        #endregion

        #region Methods (Public)

        public static void AddObserver(Component observer, string name)
        {
            List<Component> list;
            if (!observers.TryGetValue(name, out list))
            {
                list = new List<Component>();
                observers.Add(name, list);
            }
            // Registered once, so a post calls each observer's method once.
            if (!list.Contains(observer))
                list.Add(observer);
        }

        public static void PostNotification(Component sender, string name)
        {
            PostNotification(new Notification(sender, name));
        }

        /// <summary>
        /// The method gets the notification's data when it takes a parameter; one that returns
        /// IEnumerator is started as a coroutine on its observer. Destroyed observers are dropped.
        /// </summary>
        public static void PostNotification(Notification notification)
        {
            List<Component> list;
            if (!observers.TryGetValue(notification.Name, out list))
                return;

            list.RemoveAll(observer => observer == null);
            foreach (Component observer in list.ToArray())
            {
                if (observer == null)
                    continue;

                MethodInfo method = FindMethod(observer.GetType(), notification.Name, notification.Data);
                if (method == null)
                {
                    MyDebug.LogError("NotificationCentre::PostNotification => " + observer.GetType().Name + " has no method " + notification.Name);
                    continue;
                }

                object[] parameters = method.GetParameters().Length == 0 ? null : new object[] { notification.Data };
                object result = method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, parameters, null);
                if (result is IEnumerator)
                    ((MonoBehaviour)observer).StartCoroutine((IEnumerator)result);
            }
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Looks from the observer's own class down to its bases. With data, a method whose one
        /// parameter takes it is chosen first; without, the method taking none.
        /// </summary>
        private static MethodInfo FindMethod(Type type, string name, EventArgs data)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo withData = null;
                MethodInfo withoutData = null;
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != name)
                        continue;

                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 0)
                        withoutData = method;
                    else if (parameters.Length == 1 && (data == null || parameters[0].ParameterType.IsInstanceOfType(data)))
                        withData = method;
                }

                if (data != null && withData != null)
                    return withData;
                if (withoutData != null)
                    return withoutData;
                if (withData != null)
                    return withData;
            }
            return null;
        }

        #endregion
    }
}
