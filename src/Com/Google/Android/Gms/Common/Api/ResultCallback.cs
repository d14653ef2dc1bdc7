using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Callback that can receive <code>Result</code> updates.  Callbacks should not be executed directly but rather passed to the API level which handles them.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// R is bounded by Result, so the callback can always read getStatus.
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
