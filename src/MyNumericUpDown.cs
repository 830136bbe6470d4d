using System;
using System.Windows.Forms;

namespace MemberRiskClient
{
    /// <summary>
    /// 数值框输入的确认
    /// </summary>
    public static class MyNumericUpDown
    {
        /// <summary>
        /// Mono 在程序设置数值而文本未变后, 不把用户的第一次按键记为编辑, Value 仍是旧数 (.NET 读取 Value 时会先确认输入).
        /// 读取前把框中的文本 (限在 Minimum 与 Maximum 之间) 设为 Value.
        /// </summary>
        public static void CommitText(NumericUpDown box)
        {
            decimal dbValue;
            if (decimal.TryParse(box.Text, out dbValue))
            {
                box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, dbValue));
            }
        }
    }
}
