/*
 * Looks up a type by name in DLLImporter.DllAssembly through reflection, then calls a public
 * static method or reads a public static property or field on it. Every entry point first checks
 * that the assembly is loaded. On any lookup miss it logs an error and returns null, so a null
 * result can't be told apart from a member that itself returned null. As a ClassImporter,
 * LoadAClass calls StaticMethodName on the given class with Param as its single argument.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace RENNOTIA
{
    /// <summary>
    /// 第一个字段，是一个试图在哪个类里调用静态函数。
    /// 第二个字段，是一个在第一个字段的类里的静态函数,由于方法可能被改名，所以使用反射获取对应的名字,当然你也可以直接使用对应的函数名
    /// 第3----N个字段，是调用的函数的参数
    /// 然后在需要被调用的类里加入相应的静态函数
    /// </summary>
    public class StaticMethodCaller : ClassImporter {

        public GameObject Param;

        /// <summary>
        /// Must name a public static method that takes one argument compatible with GameObject,
        /// because LoadAClass passes exactly Param.
        /// </summary>
        public string StaticMethodName = "StaticStart";
        
        protected override void LoadAClass(string className)
        {
            CallStaticMethod_Internal(className, StaticMethodName, new object[] { Param });
        }

        /// <summary>
        /// When the assembly is missing, this outer check returns before the internal call runs, so
        /// the warning is shown once.
        /// </summary>
        public static object CallStaticMethod(string className, string methodName, params object[] param)
        {
            if (DLLImporter.DllAssembly != null)
            {
                return CallStaticMethod_Internal(className,methodName,param);
            }
            else {
                DLLImporter.ShowWarnning("没有加载dll..");
                Debug.LogError("dll is not set in app!");
            }
            return null;
        }

        public static object GetStaticProperty(string className, string propertyName) {
            PropertyInfo info;
            return GetStaticProperty(className, propertyName, out info);
        }

        /// <summary>
        /// info is set to null first and stays null unless a public property of that name is found.
        /// </summary>
        public static object GetStaticProperty(string className, string propertyName, out PropertyInfo info)
        {
            info = null;
            if (DLLImporter.DllAssembly != null)
            {
                // Assembly.GetType needs the namespace-qualified type name, for example "Ns.Foo"
                // rather than "Foo".
                Type dataType = DLLImporter.DllAssembly.GetType(className);
                if (dataType != null)
                {
                    info = dataType.GetProperty(propertyName);
                    if (info != null)
                    {
                        // Reads the value with no target object and no index arguments.
                        return info.GetValue(null, null);
                    }
                    else
                    {
                        Debug.LogError("the property is not a static: "+propertyName);                           
                    }
                }
                else {
                    Debug.LogError("can not find class: " + className);
                }
            }
            else
            {
                DLLImporter.ShowWarnning("没有加载dll..");
                Debug.LogError("dll is not set in app!");
            }
            return null;
        }

        public static object GetStaticField(string className, string fieldName)
        {
            FieldInfo info;
            return GetStaticField(className, fieldName, out info);
        }

        public static object GetStaticField(string className, string fieldName, out FieldInfo info)
        {
            info = null;
            if (DLLImporter.DllAssembly != null)
            {
                Type dataType = DLLImporter.DllAssembly.GetType(className);
                if (dataType != null)
                {
                    // GetField finds only public fields, so a non-public field name takes the
                    // error branch.
                    info = dataType.GetField(fieldName);
                    if (info != null)
                    {
                        return info.GetValue(null);
                    }
                    else
                    {
                        Debug.LogError("the field is not a static: " + fieldName);
                    }
                }
                else
                {
                    Debug.LogError("can not find class: " + className);
                }
            }
            else
            {
                DLLImporter.ShowWarnning("没有加载dll..");
                Debug.LogError("dll is not set in app!");
            }
            return null;
        }

        protected static object CallStaticMethod_Internal(string className, string methodName, params object[] param)
        {
            if (DLLImporter.DllAssembly != null)
            {                
                Type dataType = DLLImporter.DllAssembly.GetType(className);
                if (dataType != null)
                {
                    // GetMethod by name alone finds only public methods, and it throws
                    // AmbiguousMatchException if the name is overloaded.
                    MethodInfo info =  dataType.GetMethod(methodName);                            
                    if (info != null)
                    {
                        if (info.IsStatic)
                        {
                            // param must match the method's parameter count and types, or Invoke
                            // throws. A void method yields null.
                            return info.Invoke(null, param);
                        }
                        else {
                            Debug.LogError("the method is not a static: " + methodName);                           
                        }
                    }
                    else
                    {
                        Debug.LogError("not find the method name: " + methodName);
                    }
                }
                else {
                    Debug.LogError("can not find class: " + className);
                }
            }
            else
            {
                DLLImporter.ShowWarnning("没有加载dll..");
                Debug.LogError("dll is not set in app!");
            }
            return null;
        }
    }
}
