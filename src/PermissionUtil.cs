/*
 * Reports whether a permission request succeeded: true only when at least one result exists and
 * every result is Granted.
 */
using System;

using Android.Content.PM;

namespace PockeTally {
    public abstract class PermissionUtil {
            public static Boolean VerifyPermissions (Permission[] grantResults) {
                if (grantResults.Length < 1) {
                return false;
                }
                foreach (var result in grantResults) {
                    if(result!=Permission.Granted)
                            return false;
                }
            return true;
            }
    }
}
