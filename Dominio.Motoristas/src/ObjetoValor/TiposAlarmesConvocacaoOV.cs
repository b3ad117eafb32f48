/*
 * Wraps a list of selectable alarm items in a single object.
 */
using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;

namespace Dominio.Motoristas.ObjetoValor
{
    public class TiposAlarmesConvocacaoOV
    {
        public List<ItemSelecionavel> ListaAlarmes { get; set; }
    }
}
