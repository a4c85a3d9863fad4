/*
 * Shows a native Android alert dialog through a Java plugin class and passes the tapped button's
 * index back to an optional C# callback.
 */
using UnityEngine;

namespace Talmenix {
    namespace Product {
        public class AlertView {
            public delegate void AlertViewDelegate(int buttonIndex);

            public static void ShowAlert (
                string title, 
                string message, 
                string okButton, 
                string cancelButton, 
                AlertViewDelegate callback = null)
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.lormevo.talmenix.plugins.PluginAlertDialog");
                // A listener is created even when no callback is given, so the Java side always
                // gets a non-null listener.
                javaClass.CallStatic("showAlertDialog", title, message, okButton, cancelButton, new OnClickListener(callback));
            }

            private class OnClickListener : AndroidJavaProxy {
                private AlertViewDelegate alertViewDelegate;

                /// <summary>
                /// The `$` marks a nested Java interface of the plugin class.
                /// </summary>
                public OnClickListener (AlertViewDelegate alertViewDelegate) : base("com.lormevo.talmenix.plugins.PluginAlertDialog$OnClickListener") {
                    this.alertViewDelegate = alertViewDelegate;
                }

                /// <summary>
                /// AndroidJavaProxy dispatches Java calls by method name, so this must match the
                /// interface method.
                /// </summary>
                public void onClick (int buttonIndex) {
                    if (alertViewDelegate != null) {
                        alertViewDelegate(buttonIndex);
                    }
                }
            }
        }
    }
}
