using System;
using System.Data;

namespace WebXinLib.Db
{
    /// <summary>
    /// 一行数据
    /// </summary>
    public class DataField
    {
        private readonly DataRow _row;

        public DataField(DataRow row)
        {
            _row = row;
        }

        public string GetString(string name)
        {
            object value = _row[name];
            // A NULL column reads as "" here and as 0 in GetInt. A column name not in the row
            // throws.
            return value == DBNull.Value ? "" : Convert.ToString(value);
        }

        public int GetInt(string name)
        {
            object value = _row[name];
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }
}
