namespace InfraEstrutura {
    /// <summary>
    /// Text checks used by the SignalR connections of the areas.
    /// </summary>
    public static class MetodosExtensaoTexto {

        public static bool IsNotNullOrWhiteSpace(this string value) {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
