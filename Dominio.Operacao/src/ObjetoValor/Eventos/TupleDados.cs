using System;

namespace Dominio.Operacao.ObjetoValor.Eventos
{
    /// <summary>
    /// Par enviado à tela pelo SignalR: Item1 é o evento, Item2 os dados dele.
    /// </summary>
    [Serializable]
    public class TupleDados<T1, T2>
    {
        public TupleDados(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
    }
}
