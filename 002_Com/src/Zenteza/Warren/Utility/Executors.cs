/*
 * Exposes six Java ExecutorService instances as read-only properties. Each getter is bound to a
 * Java method that takes no arguments and returns java.util.concurrent.ExecutorService, which is
 * wrapped as IExecutorService. Callers choose a pool by property and submit Runnable or Callable
 * work to it. The interface states nothing about pool sizes, or about whether two properties
 * return the same executor.
 */
using System;
using Android.Runtime;
using Java.Util.Concurrent;
using Android.OS;
using Java.Lang;
using Java.Lang.Reflect;
using Com.Zenteza.Warren.Utility;

namespace Com.Zenteza.Warren.Utility
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']"
    [global::Android.Runtime.Register("com/zenteza/warren/utility/Executors", "", "Com.Zenteza.Warren.Utility.IExecutorsInvoker")]
    public interface IExecutors : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
    {

        /// <summary>
        /// Bound to getApiExecutor. The Java executor is returned as IExecutorService, and tasks
        /// run on the threads its Java implementation supplies.
        /// </summary>
        Java.Util.Concurrent.IExecutorService ApiExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getApiExecutor' and count(parameter)=0]"
            [Register("getApiExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetApiExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        /// <summary>
        /// Bound to getBackgroundExecutor, with the JNI signature
        /// ()Ljava/util/concurrent/ExecutorService;.
        /// </summary>
        Java.Util.Concurrent.IExecutorService BackgroundExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getBackgroundExecutor' and count(parameter)=0]"
            [Register("getBackgroundExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetBackgroundExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        /// <summary>
        /// Bound to getIOExecutor. The capital IO in the Java name is kept as it stands in the
        /// property name.
        /// </summary>
        Java.Util.Concurrent.IExecutorService IOExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getIOExecutor' and count(parameter)=0]"
            [Register("getIOExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetIOExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        /// <summary>
        /// Bound to getJobExecutor, and read through the handler connector on IExecutorsInvoker.
        /// </summary>
        Java.Util.Concurrent.IExecutorService JobExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getJobExecutor' and count(parameter)=0]"
            [Register("getJobExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetJobExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        /// <summary>
        /// Bound to getLoggerExecutor. The property is get-only, so managed code cannot replace the
        /// executor through this interface.
        /// </summary>
        Java.Util.Concurrent.IExecutorService LoggerExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getLoggerExecutor' and count(parameter)=0]"
            [Register("getLoggerExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetLoggerExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        /// <summary>
        /// Bound to getUIExecutor. Which thread it runs on is decided by the Java implementation,
        /// not by this binding.
        /// </summary>
        Java.Util.Concurrent.IExecutorService UIExecutor
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Executors']/method[@name='getUIExecutor' and count(parameter)=0]"
            [Register("getUIExecutor", "()Ljava/util/concurrent/ExecutorService;", "GetGetUIExecutorHandler:Com.Zenteza.Warren.Utility.IExecutorsInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
