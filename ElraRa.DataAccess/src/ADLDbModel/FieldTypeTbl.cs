/*
 * Describes a field by name, with optional record type, extension and form ids, and three
 * flag-like columns stored as nullable ints rather than bools.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class FieldTypeTbl
    {
        public int FieldTypeId { get; set; }
        public Nullable<int> RecordTypeId { get; set; }
        public string FieldName { get; set; }
        public Nullable<int> ExtensionId { get; set; }
        public Nullable<int> bIsFormItem { get; set; }
        public Nullable<int> FormId { get; set; }
        public Nullable<int> bOptional { get; set; }
        public Nullable<int> bCnB_Mpt { get; set; }
    }
}
