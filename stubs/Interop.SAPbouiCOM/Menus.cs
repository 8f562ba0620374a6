// Stand-in for the ERP client's UI API: the menu tree (Menus, MenuItem, MenuCreationParams).
// Application.Menus holds the top-level menus and finds any menu of the tree by its unique id;
// a menu's SubMenus holds its children. The client's own menus are added by whoever drives
// the stand-in (Menus.Add).

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SAPbouiCOM
{
    /// <summary>
    /// Builds the menu tree as MenuItem objects, each holding a Menus of its children that shares
    /// one Application. AddEx refuses three cases: an empty id, an id found anywhere under
    /// Application.Menus, or a parent that is not a popup. Find, Exists, Item and RemoveEx search
    /// the whole tree depth-first when called on the root Menus, but only the direct children when
    /// called on a submenu list. Removing a menu detaches it from its parent's list, so its whole
    /// subtree goes with it. Enumeration walks a copy of the list.
    /// </summary>
    public class MenuCreationParams
    {
        public BoMenuType Type { get; set; }

        public string UniqueID { get; set; }

        public string String { get; set; }

        public bool Enabled { get; set; }

        public bool Checked { get; set; }

        public string Image { get; set; }

        /// <summary>1-based position among the parent's submenus; past the end or 0 appends.</summary>
        public int Position { get; set; }
    }

    public class MenuItem
    {
        internal MenuItem(Application application, MenuItem parent, MenuCreationParams creationParams)
        {
            Parent = parent;
            UID = creationParams.UniqueID;
            Type = creationParams.Type;
            String = creationParams.String;
            Enabled = creationParams.Enabled;
            Checked = creationParams.Checked;
            Image = creationParams.Image;
            SubMenus = new Menus(application, this);
        }

        public MenuItem Parent { get; }

        public string UID { get; }

        public BoMenuType Type { get; }

        public string String { get; set; }

        public bool Enabled { get; set; }

        public bool Checked { get; set; }

        public string Image { get; set; }

        public Menus SubMenus { get; }

        public void Activate()
        {
            SubMenus.Application.ActivateMenuItem(UID);
        }
    }

    /// <summary>
    /// The submenus of a menu, or (for Application.Menus) the top-level menus. Exists, Item and
    /// RemoveEx of Application.Menus reach every menu of the tree.
    /// </summary>
    public class Menus : IEnumerable
    {
        private readonly MenuItem m_owner;
        private readonly List<MenuItem> m_children = new List<MenuItem>();

        internal Menus(Application application, MenuItem owner = null)
        {
            Application = application;
            m_owner = owner;
        }

        internal Application Application { get; }

        private bool IsRoot => m_owner == null;

        public int Count => m_children.Count;

        public bool Exists(string UniqueID) => Find(UniqueID) != null;

        /// <summary>The menu of a unique id (string) or position (number, from 0).</summary>
        public MenuItem Item(object Index)
        {
            if (Index is string uid)
            {
                var menu = Find(uid);
                if (menu == null)
                    throw new ArgumentException("Menu '" + uid + "' does not exist.", nameof(Index));
                return menu;
            }
            int i = Convert.ToInt32(Index);
            if (i < 0 || i >= m_children.Count)
                throw new ArgumentOutOfRangeException(nameof(Index), Index, "No menu at this position.");
            return m_children[i];
        }

        public MenuItem Add(string UniqueID, string String, BoMenuType Type, int Position)
        {
            return AddEx(new MenuCreationParams { UniqueID = UniqueID, String = String, Type = Type, Position = Position, Enabled = true });
        }

        public MenuItem AddEx(MenuCreationParams oCreationPackage)
        {
            if (string.IsNullOrEmpty(oCreationPackage.UniqueID))
                throw new ArgumentException("A menu needs a unique id.", nameof(oCreationPackage));
            if (Application.Menus.Exists(oCreationPackage.UniqueID))
                throw new ArgumentException("Menu '" + oCreationPackage.UniqueID + "' already exists.", nameof(oCreationPackage));
            if (m_owner != null && m_owner.Type != BoMenuType.mt_POPUP)
                throw new InvalidOperationException("Menu '" + m_owner.UID + "' is no popup and cannot hold submenus.");
            var menu = new MenuItem(Application, m_owner, oCreationPackage);
            int at = oCreationPackage.Position < 1 || oCreationPackage.Position > m_children.Count ? m_children.Count : oCreationPackage.Position - 1;
            m_children.Insert(at, menu);
            return menu;
        }

        public void RemoveEx(string UniqueID)
        {
            var menu = IsRoot ? Find(UniqueID) : m_children.FirstOrDefault(m => m.UID == UniqueID);
            if (menu == null)
                throw new ArgumentException("Menu '" + UniqueID + "' does not exist.", nameof(UniqueID));
            var siblings = menu.Parent == null ? Application.Menus : menu.Parent.SubMenus;
            siblings.m_children.Remove(menu);
        }

        public void Remove(MenuItem oMenuItem)
        {
            RemoveEx(oMenuItem.UID);
        }

        private MenuItem Find(string uid)
        {
            if (IsRoot)
                return FindIn(m_children, uid);
            return m_children.FirstOrDefault(m => m.UID == uid);
        }

        private static MenuItem FindIn(IEnumerable<MenuItem> menus, string uid)
        {
            foreach (var menu in menus)
            {
                if (menu.UID == uid)
                    return menu;
                var found = FindIn(menu.SubMenus.m_children, uid);
                if (found != null)
                    return found;
            }
            return null;
        }

        public IEnumerator GetEnumerator() => m_children.ToList().GetEnumerator();
    }
}
