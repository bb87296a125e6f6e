/*
 * Starts a coroutine once through a MonoBehaviour and lets callers call Execute repeatedly to
 * learn when it has finished.
 */
namespace ScreenFaderComponents.Actions {
    public class EnumeratorCoroutineAction : IParametrizedAction {
        private FaderCoroutine result;

        public EnumeratorCoroutineAction() {
        }

        public void Execute(params object[] parameters) {
            if(parameters == null || parameters.Length < 2) {
                throw new System.ArgumentOutOfRangeException();
            }
            UnityEngine.MonoBehaviour mb = parameters[0] as UnityEngine.MonoBehaviour;
            System.Collections.IEnumerator e = parameters[1] as System.Collections.IEnumerator;
            // Only the first call starts the coroutine; later calls ignore their parameters and
            // just refresh Completed.
            if(result == null) {
                result = new FaderCoroutine();
                result.coroutine = mb.StartCoroutine(result.IntCoroutine(e));
            }
            // Copied on each call, so Completed is only as current as the last Execute.
            Completed = result.Completed;
        }

        public bool Completed {
            get; set;
        }
    }
}
