/*
 * Declares a result type that exposes a Status, and a generic callback that receives one.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {

        Status getStatus();
    }

    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}
