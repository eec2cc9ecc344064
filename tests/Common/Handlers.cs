using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace XTerminal.Tests.Common
{
    /// <summary>Reaches a form's private controls and event handlers, as its designer code wires them.</summary>
    public static class Handlers
    {
        /// <summary>A private member of the object's class or of a base class.</summary>
        public static MemberInfo Private(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MemberInfo[] m = t.GetMember(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m.Length > 0)
                    return m[0];
            }
            throw new MissingMemberException(name);
        }

        /// <summary>Runs an event handler as a click on its control would.</summary>
        public static void Call(object target, string handler)
        {
            ((MethodInfo)Private(target, handler)).Invoke(target, new object[] { target, null });
        }

        public static T Field<T>(object target, string name)
        {
            return (T)((FieldInfo)Private(target, name)).GetValue(target);
        }

        /// <summary>Answers every message box captioned caption with result until the returned timer is stopped.</summary>
        public static Timer AnswerMessageBoxes(string caption, DialogResult result)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Text == caption).ToArray())
                    box.DialogResult = result;
            };
            timer.Start();
            return timer;
        }
    }
}
