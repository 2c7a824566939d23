/*
 * Contract for starting an SDK with an app id, plus a test call.
 */
using UnityEngine;

namespace SDK.Common
{
    interface SDKClient
    {
        void startSDK(string app_id);
        void showTest(string str);
    }
}
