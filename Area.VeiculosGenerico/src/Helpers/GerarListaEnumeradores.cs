/*
 * Builds the fixed list of selectable grid columns, each pairing a localized caption from
 * resources with its ColunasVisiveis value as text.
 */
using System.Collections.Generic;
using Dominio.VeiculosGenerico.Enumeradores;
using Dominio.VeiculosGenerico.ObjetoValor;

namespace Area.VeiculosGenerico.Helpers
{
    public class GerarListaEnumeradores
    {
        /// <summary>
        /// Returns 13 new ItemSelecionavel entries in display order. Each Value is the enum
        /// member's integer written as a string. selecionado sets Selected on every entry alike,
        /// and null counts as false, so one call cannot preselect only some columns. A new list is
        /// built on every call, so a caller may change it freely.
        /// </summary>
        public static List<ItemSelecionavel> ListaColunasVisiveis(bool? selecionado)
        {
            // The alarms column takes its caption from ColunasVisiveisAlarmesPendentes but its
            // value from QtdeAlarmesNaoTratados. The control-group column uses the
            // ColunasGruposControle caption.
            return new List<ItemSelecionavel>
            {
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisTipo, Value = ((int)ColunasVisiveis.Tipo).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisIdentificador, Value = ((int)ColunasVisiveis.Identificador).ToString (), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisDescricao, Value = ((int)ColunasVisiveis.Descricao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisPlaca, Value = ((int)ColunasVisiveis.Placa).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisNumeroSerie, Value = ((int)ColunasVisiveis.NumeroSerie).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisLinha, Value = ((int)ColunasVisiveis.Linha).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisOperacao, Value = ((int)ColunasVisiveis.Operacao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisConectado, Value = ((int)ColunasVisiveis.Conectado).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisStatusIgnicao, Value = ((int)ColunasVisiveis.StatusIgnicao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisDataHora, Value = ((int)ColunasVisiveis.DataHora).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasGruposControle, Value = ((int)ColunasVisiveis.GrupoControle).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisVelocidade, Value = ((int)ColunasVisiveis.Velocidade).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
                new ItemSelecionavel{ Text = Resources.VeiculosGenerico.ColunasVisiveisAlarmesPendentes, Value = ((int)ColunasVisiveis.QtdeAlarmesNaoTratados).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false},
            };
        }
    }
}
