using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Enterprise.Tests.Tarefas
{
    /// <summary>
    /// A task built without its constructor, so no timer runs it beside the test: each of its service
    /// fields gets the given service of that type.
    /// </summary>
    internal static class TarefaSemTimer
    {
        public static T Criar<T>(params object[] servicos)
        {
            var tarefa = (T)FormatterServices.GetUninitializedObject(typeof(T));
            foreach (var campo in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var servico = servicos.FirstOrDefault(s => campo.FieldType.IsInstanceOfType(s));
                if (servico != null)
                    campo.SetValue(tarefa, servico);
            }
            return tarefa;
        }
    }
}
