/*
 * Groups process-wide, non-generic Hashtable fields that any code in the assembly can read or
 * replace, with no instance needed.
 */
using System.Collections;

internal class HashtableRegistry
{
    /// <summary>
    /// 不需要保存的数据
    /// </summary>
    internal static Hashtable _Deleted;
    /// <summary>
    /// No field here has an initializer, so each stays null until something assigns it.
    /// </summary>
    internal static Hashtable Buckets;
    internal static Hashtable Sessions;
    internal static Hashtable Tokens;
    internal static Hashtable Aliases;
    internal static Hashtable Mappings;
    internal static Hashtable Slots;
    internal static Hashtable Labels;
    internal static Hashtable Queues;
    internal static Hashtable Indexes;
    internal static Hashtable Records;
    internal static Hashtable Handlers;
    internal static Hashtable Journal;
}
