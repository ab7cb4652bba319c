// NVelocity 包的替身（stand-in）：NuGet 在这里不提供 NVelocity，只保留程序调用的成员。
// 支持 $name、${name}、$name.Property 和可嵌套的 #foreach($x in $list) ... #end，
// 其它文字原样输出；找不到的变量按原文输出；指令后紧跟的一个换行被吃掉。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace NVelocity.App
{
    /// <summary>
    /// 模板引擎
    /// </summary>
    public class VelocityEngine
    {
        /// <summary>
        /// This is empty in this stub; NVelocity's Init sets up the engine runtime that Evaluate
        /// uses.
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// 用 context 中的变量合并模板 template，结果写入 writer
        /// </summary>
        public bool Evaluate(VelocityContext context, TextWriter writer, string logTag, string template)
        {
            // This stub ignores logTag, always returns true and checks no syntax. NVelocity's
            // Evaluate uses logTag to name the template in its log and throws a parse error for
            // malformed directives.
            int pos = 0;
            writer.Write(Merge(template, ref pos, context.Values, false));
            return true;
        }

        private static string Merge(string text, ref int pos, IDictionary<string, object> values, bool inLoop)
        {
            StringBuilder sb = new StringBuilder();
            while (pos < text.Length)
            {
                if (Directive(text, pos, "#end") && inLoop)
                {
                    pos = SkipNewLine(text, pos + 4);
                    return sb.ToString();
                }
                if (Directive(text, pos, "#foreach("))
                {
                    MergeLoop(text, ref pos, values, sb);
                    continue;
                }
                if (text[pos] == '$')
                {
                    pos = MergeReference(text, pos, values, sb);
                    continue;
                }
                sb.Append(text[pos++]);
            }
            return sb.ToString();
        }

        private static void MergeLoop(string text, ref int pos, IDictionary<string, object> values, StringBuilder sb)
        {
            int close = text.IndexOf(')', pos);
            string[] head = text.Substring(pos + 9, close - pos - 9).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string item = head[0].TrimStart('$');
            object list = Resolve(head[2].TrimStart('$').Trim('{', '}'), values);
            int bodyStart = SkipNewLine(text, close + 1);
            pos = bodyStart;
            // 先跳过一遍循环体，找到与之配对的 #end
            Merge(text, ref pos, new Dictionary<string, object>(), true);
            IEnumerable items = list as IEnumerable;
            if (items == null || list is string)
            {
                return;
            }
            foreach (object value in items)
            {
                Dictionary<string, object> scope = new Dictionary<string, object>(values);
                scope[item] = value;
                int bodyPos = bodyStart;
                sb.Append(Merge(text, ref bodyPos, scope, true));
            }
        }

        private static int MergeReference(string text, int pos, IDictionary<string, object> values, StringBuilder sb)
        {
            bool braced = pos + 1 < text.Length && text[pos + 1] == '{';
            int start = braced ? pos + 2 : pos + 1;
            int end = ReadName(text, start);
            while (end + 1 < text.Length && text[end] == '.' && ReadName(text, end + 1) > end + 1)
            {
                end = ReadName(text, end + 1);
            }
            if (braced && (end >= text.Length || text[end] != '}'))
            {
                end = start;
            }
            object value = end > start ? Resolve(text.Substring(start, end - start), values) : null;
            int next = braced ? end + 1 : end;
            if (value == null)
            {
                sb.Append('$');
                return pos + 1;
            }
            sb.Append(value);
            return next;
        }

        private static object Resolve(string path, IDictionary<string, object> values)
        {
            string[] names = path.Split('.');
            object value;
            if (!values.TryGetValue(names[0], out value))
            {
                return null;
            }
            for (int i = 1; i < names.Length && value != null; i++)
            {
                PropertyInfo property = value.GetType().GetProperty(names[i]);
                value = property == null ? null : property.GetValue(value, null);
            }
            return value;
        }

        private static int ReadName(string text, int pos)
        {
            if (pos >= text.Length || !char.IsLetter(text[pos]))
            {
                return pos;
            }
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
            {
                pos++;
            }
            return pos;
        }

        private static bool Directive(string text, int pos, string name)
        {
            return string.CompareOrdinal(text, pos, name, 0, name.Length) == 0;
        }

        private static int SkipNewLine(string text, int pos)
        {
            if (pos < text.Length && text[pos] == '\r')
            {
                pos++;
            }
            if (pos < text.Length && text[pos] == '\n')
            {
                pos++;
            }
            return pos;
        }
    }
}
