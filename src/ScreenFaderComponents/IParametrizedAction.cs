namespace ScreenFaderComponents {
    /// <summary>
    /// An action of the screen fader, executed with its parameters until it is completed.
    /// </summary>
    public interface IParametrizedAction {
        void Execute(params object[] parameters);
        bool Completed { get; set; }
    }
}
