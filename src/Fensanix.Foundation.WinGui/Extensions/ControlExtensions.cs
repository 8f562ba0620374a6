/*
 * Collects values and controls from a WinForms control tree, keyed by customization ids. A
 * control's id comes from its string Tag. Otherwise it comes from the Name of a
 * ControlCustomizationAttribute on a non-public instance member named like the control, looked up
 * first on the root control's type, then on the parent's type, then on the grandparent's type.
 * GetAllDescendants supplies the candidate controls, AddValue groups them by id, and each public
 * method picks which control kinds take part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.WinGui.Extensions
{
    public static class ControlExtensions
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null when no level has a member with the control's name. It also returns null
        /// when the first matching member has no attribute, because finding a member ends the
        /// search without trying the later levels. The method needs c to have a parent whenever the
        /// root type has no such member.
        /// </summary>
        public static string GetCustomControlId(this Control control, Control c)
        {
            string id = c.Tag as string;
            if (!string.IsNullOrWhiteSpace(id)) return id;

            Type typeOfControl = control.GetType();
            MemberInfo[] memberInfo = null;
            // Base types are walked explicitly because GetMember does not return private members
            // declared in base classes.
            while (typeOfControl != null)
            {
                    memberInfo = typeOfControl.GetMember(c.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (memberInfo.Count() > 0) break;
                    typeOfControl = typeOfControl.BaseType;
            }

            if (memberInfo != null && memberInfo.Length > 0)
            {
                // Takes the Name of the first attribute found across the matching members, or null
                // when none carries one.
                string id1 = memberInfo.SelectMany(x => Attribute.GetCustomAttributes(x, typeof(ControlCustomizationAttribute)))
                    .Select(x => (x as ControlCustomizationAttribute)?.Name).FirstOrDefault();
                return id1;
            }

            Type type = c.Parent.GetType();
            MemberInfo[] m1 = null;
            while (type != null)
            {
                m1 = type.GetMember(c.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (m1.Count() > 0) break;
                type = type.BaseType;
            }

            if (m1 != null && m1.Length > 0)
            {
                string id1 = m1.SelectMany(x => Attribute.GetCustomAttributes(x, typeof(ControlCustomizationAttribute)))
                    .Select(x => (x as ControlCustomizationAttribute)?.Name).FirstOrDefault();

                return id1;
            }

            Type type1 = c.Parent.Parent?.GetType();
            MemberInfo[] m2 = null;
            while (type1 != null)
            {
                m2 = type1.GetMember(c.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (m2.Count() > 0) break;
                type1 = type1.BaseType;
            }

            if (m2 != null)
            {
                string id1 = m2.SelectMany(x => Attribute.GetCustomAttributes(x, typeof(ControlCustomizationAttribute)))
                    .Select(x => (x as ControlCustomizationAttribute)?.Name).FirstOrDefault();

                return id1;
            }

            return null;
        }

        /// <summary>
        /// Maps ids to text from visible labels and buttons, and from text boxes that show no
        /// password character, whether those text boxes are visible or not.
        /// </summary>
        public static TordeniaDictionary<string, string> GetComponentValuesByName(this Control control)
        {
            var result = new TordeniaDictionary<string, string>();

            foreach (var c in GetAllDescendants(control, typeof(Label), true))
            {
                if (!c.Visible) continue;
                AddValue(control, c, result);
            }

            foreach (var c in GetAllDescendants(control, typeof(TextBox), true))
            {
                TextBox tx = c as TextBox;
                if (tx.PasswordChar != (char)0) continue;
                AddValue(control, c, result);
            }

            foreach (var c in GetAllDescendants(control, typeof(Button)))
            {
                if (!c.Visible) continue;
                AddValue(control, c, result);
            }

            // Grid entries are added last, so they overwrite any value already stored under the
            // same key.
            foreach (var c in GetAllDescendants(control, typeof(DataGrid)))
            {
                foreach (var le in ((DataGrid)c).GetControlData())
                {
                    result[le.Key] = le.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Lists the attribute names marked SingleInstance, visiting types from the most derived
        /// one down to the root.
        /// </summary>
        public static List<string> GetSingleCustomizationComponents(this Control control)
        {
            var ret = new List<string>();
            Type type = control.GetType();
            while (type != null)
            {
                foreach (var memberInfo in type.GetMembers(BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (!Attribute.IsDefined(memberInfo, typeof(ControlCustomizationAttribute))) continue;
                    ControlCustomizationAttribute attr = (ControlCustomizationAttribute)memberInfo.GetCustomAttribute(typeof(ControlCustomizationAttribute));
                    if (attr.SingleInstance)
                        ret.Add(attr.Name);
                }

                type = type.BaseType;
            }

            return ret;
        }

        /// <summary>
        /// Groups every label and text box, visible or not, under its id, so that one update can
        /// reach all controls that share an id.
        /// </summary>
        public static TordeniaDictionary<string, List<Control>> GetControlsByNameForValueUpdate(this Control control)
        {
            var result = new TordeniaDictionary<string, List<Control>>();

            foreach (var c in GetAllDescendants(control, typeof(Label), true))
            {
                AddValue(control, c, result);
            }

            foreach (var c in GetAllDescendants(control, typeof(TextBox), true))
            {
                AddValue(control, c, result);
            }

            return result;
        }

        /// <summary>
        /// Searches depth-first, testing the control itself before each child subtree in Controls
        /// order. The first match wins, and null means no match.
        /// </summary>
        public static Control GetControlByName(this Control control, string controlName)
        {
            Control ret = null;

            if (control.Name == controlName)
            {
                return control;
            }

            foreach (Control c in control.Controls)
            {
                ret = GetControlByName(c, controlName);
                if (ret != null)
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Controls without an id are skipped, and the first control seen for an id creates that
        /// id's list.
        /// </summary>
        private static void AddValue(Control parent, Control control, TordeniaDictionary<string, List<Control>> values)
        {
            string customId = GetCustomControlId(parent, control);
            if (customId == null) return;

            if (!values.TryGetValue(customId, out var value))
            {
                value = new List<Control>();
                values.Add(customId, value);
            }

            value.Add(control);
        }

        private static void AddValue(Control parent, Control control, TordeniaDictionary<string, string> values)
        {
            string customId = GetCustomControlId(parent, control);
            if (customId == null) return;

            // Texts for a shared id are joined in order: two labels with id Total and texts 5 and
            // 7 give 5|7.
            if (values.TryGetValue(customId, out var value))
            {
                values[customId] = value + "|" + control.Text;
            }
            else
            {
                values[customId] = control.Text;
            }
        }

        /// <summary>
        /// Descendants of each child come before the child itself. Only the outermost call filters,
        /// keeping controls whose type equals the requested type, derives from it or is one of its
        /// base classes. Recursive calls pass false so the filter runs once.
        /// </summary>
        private static IEnumerable<Control> GetAllDescendants(Control control, Type type, bool firstLevel = true)
        {
            IEnumerable<Control> children = control.Controls.Cast<Control>();
            IEnumerable<Control> result = children.SelectMany(ctrl => GetAllDescendants(ctrl, type, false)).Concat(children);

            return firstLevel ? result.Where(c => c.GetType().IsSubclassOf(type) || type.IsSubclassOf(c.GetType()) || c.GetType() == type) : result;
        }
    }
}
