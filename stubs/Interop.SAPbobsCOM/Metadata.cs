// Stand-in for the ERP host's DI API: metadata objects (user tables, user fields, user objects).
// Layout: for each object an interface with its members, the interface the code casts to, and a class
// keeping what is set on it (see Core.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public interface IUserTablesMD
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string TableName);
        string TableName { get; set; }
        string TableDescription { get; set; }
        BoUTBTableType TableType { get; set; }
    }

    public interface UserTablesMD : IUserTablesMD { }

    internal partial class UserTablesMDObject : DiBusinessObject, UserTablesMD
    {
        protected override string[] KeyProperties => new[] { "TableName" };
        protected override bool AutoKey => false;
        public bool GetByKey(string TableName) => Load(TableName);
        public string TableName { get => Get<string>(); set => Set(value); }
        public string TableDescription { get => Get<string>(); set => Set(value); }
        public BoUTBTableType TableType { get => Get<BoUTBTableType>(); set => Set(value); }
    }

    public interface IUserFieldsMD
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string TableName, int FieldID);
        string TableName { get; set; }
        int FieldID { get; }
        string Name { get; set; }
        string Description { get; set; }
        BoFieldTypes Type { get; set; }
        BoFldSubTypes SubType { get; set; }
        int Size { get; set; }
        int EditSize { get; set; }
        string DefaultValue { get; set; }
        BoYesNoEnum Mandatory { get; set; }
        string LinkedTable { get; set; }
        ValidValuesMD ValidValues { get; }
    }

    public interface UserFieldsMD : IUserFieldsMD { }

    internal partial class UserFieldsMDObject : DiBusinessObject, UserFieldsMD
    {
        protected override string[] KeyProperties => new[] { "TableName", "FieldID" };
        protected override bool AutoKey => true;
        public bool GetByKey(string TableName, int FieldID) => Load(TableName, FieldID);
        public string TableName { get => Get<string>(); set => Set(value); }
        public int FieldID => Get<int>();
        public string Name { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
        public BoFieldTypes Type { get => Get<BoFieldTypes>(); set => Set(value); }
        public BoFldSubTypes SubType { get => Get<BoFldSubTypes>(); set => Set(value); }
        public int Size { get => Get<int>(); set => Set(value); }
        public int EditSize { get => Get<int>(); set => Set(value); }
        public string DefaultValue { get => Get<string>(); set => Set(value); }
        public BoYesNoEnum Mandatory { get => Get<BoYesNoEnum>(); set => Set(value); }
        public string LinkedTable { get => Get<string>(); set => Set(value); }
        public ValidValuesMD ValidValues => Child<ValidValuesMDObject>();
    }

    public interface IValidValuesMD
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string Value { get; set; }
        string Description { get; set; }
    }

    public interface ValidValuesMD : IValidValuesMD { }

    internal partial class ValidValuesMDObject : DiLines, ValidValuesMD
    {
        public string Value { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
    }

    public interface IUserObjectsMD
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string Code);
        string Code { get; set; }
        string Name { get; set; }
        string TableName { get; set; }
        string LogTableName { get; set; }
        BoUDOObjType ObjectType { get; set; }
        BoYesNoEnum CanCancel { get; set; }
        BoYesNoEnum CanClose { get; set; }
        BoYesNoEnum CanCreateDefaultForm { get; set; }
        BoYesNoEnum CanDelete { get; set; }
        BoYesNoEnum CanFind { get; set; }
        BoYesNoEnum CanLog { get; set; }
        BoYesNoEnum CanYearTransfer { get; set; }
        BoYesNoEnum ManageSeries { get; set; }
        BoYesNoEnum EnableEnhancedForm { get; set; }
        BoYesNoEnum RebuildEnhancedForm { get; set; }
        UserObjectMD_FindColumns FindColumns { get; }
        UserObjectMD_FormColumns FormColumns { get; }
    }

    public interface UserObjectsMD : IUserObjectsMD { }

    internal partial class UserObjectsMDObject : DiBusinessObject, UserObjectsMD
    {
        protected override string[] KeyProperties => new[] { "Code" };
        protected override bool AutoKey => false;
        public bool GetByKey(string Code) => Load(Code);
        public string Code { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string TableName { get => Get<string>(); set => Set(value); }
        public string LogTableName { get => Get<string>(); set => Set(value); }
        public BoUDOObjType ObjectType { get => Get<BoUDOObjType>(); set => Set(value); }
        public BoYesNoEnum CanCancel { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanClose { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanCreateDefaultForm { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanDelete { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanFind { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanLog { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum CanYearTransfer { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum ManageSeries { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum EnableEnhancedForm { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum RebuildEnhancedForm { get => Get<BoYesNoEnum>(); set => Set(value); }
        /// <summary>
        /// Find and form column lines are kept only on this object in this stub: Add and Update
        /// write just the columns Row() lists, and GetByKey does not fill these lines again,
        /// whereas the DI API stores them with the user-defined object.
        /// </summary>
        public UserObjectMD_FindColumns FindColumns => Child<UserObjectMD_FindColumnsObject>();
        public UserObjectMD_FormColumns FormColumns => Child<UserObjectMD_FormColumnsObject>();
    }

    public interface IUserObjectMD_FindColumns
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string ColumnAlias { get; set; }
        string ColumnDescription { get; set; }
    }

    public interface UserObjectMD_FindColumns : IUserObjectMD_FindColumns { }

    internal partial class UserObjectMD_FindColumnsObject : DiLines, UserObjectMD_FindColumns
    {
        public string ColumnAlias { get => Get<string>(); set => Set(value); }
        public string ColumnDescription { get => Get<string>(); set => Set(value); }
    }

    public interface IUserObjectMD_FormColumns
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string FormColumnAlias { get; set; }
        string FormColumnDescription { get; set; }
        BoYesNoEnum Editable { get; set; }
    }

    public interface UserObjectMD_FormColumns : IUserObjectMD_FormColumns { }

    internal partial class UserObjectMD_FormColumnsObject : DiLines, UserObjectMD_FormColumns
    {
        public string FormColumnAlias { get => Get<string>(); set => Set(value); }
        public string FormColumnDescription { get => Get<string>(); set => Set(value); }
        public BoYesNoEnum Editable { get => Get<BoYesNoEnum>(); set => Set(value); }
    }

}
