namespace ScreenFaderComponents {
    /// <summary>
    /// Runs a routine to its end, then sets Completed.
    /// </summary>
    public class FaderCoroutine {
        public UnityEngine.Coroutine coroutine;

        public bool Completed {
            get; set;
        }

        public System.Collections.IEnumerator IntCoroutine(System.Collections.IEnumerator routine) {
            yield return routine;
            Completed = true;
        }
    }
}
