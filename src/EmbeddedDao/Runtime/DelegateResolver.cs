/*
 * Fills the static fields of a delegate type with delegates bound to methods in the same module,
 * finding both the type and the methods purely by metadata tokens.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace EmbeddedDao.Runtime
{
    internal class DelegateResolver
    {
        internal static Module manifestModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegateFields(int typemdt)
        {
            // The type is found by adding a fixed constant to typemdt, and each field's method by
            // adding another constant to that field's own token. If a token does not match, the
            // resolve call or the MethodInfo cast throws.
            Type type = manifestModule.ResolveType(33554432 + typemdt);
            FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo fieldInfo = fields[i];
                MethodInfo methodInfo = (MethodInfo)manifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
                fieldInfo.SetValue(null, Delegate.CreateDelegate(type, methodInfo));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DelegateResolver()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DelegateResolver()
        {
            manifestModule = typeof(DelegateResolver).Assembly.ManifestModule;
        }

        internal delegate void ObjectHandler(object value);
    }
}
