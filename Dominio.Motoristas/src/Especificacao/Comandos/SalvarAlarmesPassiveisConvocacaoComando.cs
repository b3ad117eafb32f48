/*
 * Carries the acting user's code and a list of ItemSelecionavel alarm entries to be saved as the
 * alarms that can lead to a summons.
 */
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

namespace Dominio.Motoristas.Especificacao.Comandos
{
    public class SalvarAlarmesPassiveisConvocacaoComando : Comando
    {
        public SalvarAlarmesPassiveisConvocacaoComando(int codigoUsuario, IEnumerable<ItemSelecionavel> listaAlarmes)
        {
            ListaAlarmes = listaAlarmes;
            CodigoUsuario = codigoUsuario;
        }

        /// <summary>
        /// Stored by reference as given, so a lazy sequence is evaluated only when a handler reads
        /// it.
        /// </summary>
        public IEnumerable<ItemSelecionavel> ListaAlarmes { get; set; }
        public int CodigoUsuario { get; set; }
    }
}
