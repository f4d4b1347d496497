/*
 * Callback that receives a finished Play services result of type R.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface ResultCallback<R>
        where R : Result
    {
        void onResult(R arg_Result_1);
    }

}
