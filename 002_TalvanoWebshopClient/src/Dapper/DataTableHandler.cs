using System;
using System.Data;

namespace Dapper
{
    /// <summary>
    /// DataTable values are only written as parameters through this handler. Reading a column back
    /// through Parse throws.
    /// </summary>
    internal sealed class DataTableHandler : SqlMapper.ITypeHandler
    {
        public object Parse(Type destinationType, object value)
        {
            throw new NotImplementedException();
        }

        public void SetValue(IDbDataParameter parameter, object value)
        {
            // A value that is not a DataTable reaches Set as null, and it is passed with no type
            // name.
            TableValuedParameter.Set(parameter, value as DataTable, null);
        }
    }
}
