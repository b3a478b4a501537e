/*
 * Declares the Result contract exposing a Status, and a callback interface typed by it.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api { 
  public interface Result {
    Status getStatus();
  }
  public interface ResultCallback <R> where R : Com.Google.Android.Gms.Common.Api.Result {
    void onResult (R arg_Result_1);
  }
}
