/*
 * Builds the option lists that vehicle screens offer as selectable items: the columns a user can
 * show in the vehicle grid, and the choices for the alarm status filter. Each item pairs a display
 * text with a Value that is the integer code of an enum member written as a string, so a member
 * with code 3 becomes "3". Most texts come from resource classes, but the maintenance and
 * reservation columns use fixed Portuguese literals. Both methods are static, share no state and
 * build a new list on every call, so a caller can change the returned items without affecting
 * other callers. The column list applies one selection flag to every item, while the filter list
 * leaves selection untouched.
 */
using Dominio.Veiculos;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Web;
using Area.Comum.Enumeradores.Veiculos;
using ListaAlarmes = Dominio.Veiculos.Enumeradores.FiltroStatusAlarmesVeiculos;

namespace Area.Veiculos.Helpers
{
    /// <summary>
    /// Classe que gera listas de itens selecionáveis de Veículos
    /// </summary>
    public class GerarListaEnumeradores
    {
        /// <summary>
        /// Método que retorna as definições de colunas visíveis
        /// </summary>
        public static List<ItemSelecionavel> ListaColunasVisiveis(Boolean? selecionado)
        {
            // A null selecionado means every column starts unselected; the order of this list is
            // the order the columns are offered in.
            return new List<ItemSelecionavel>() { 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisTipo, Value = ((int)ColunasVisiveisGridVeiculos.Tipo).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisIdentificador, Value = ((int)ColunasVisiveisGridVeiculos.Identificador).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisDescricao, Value = ((int)ColunasVisiveisGridVeiculos.Descricao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisPlaca, Value = ((int)ColunasVisiveisGridVeiculos.Placa).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisNumeroSerie, Value = ((int)ColunasVisiveisGridVeiculos.NumeroSerie).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisLinha, Value = ((int)ColunasVisiveisGridVeiculos.Linha).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisOperacao, Value = ((int)ColunasVisiveisGridVeiculos.Operacao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisConectado, Value = ((int)ColunasVisiveisGridVeiculos.Conectado).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisStatusIgnicao, Value = ((int)ColunasVisiveisGridVeiculos.StatusIgnicao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisDataHora, Value = ((int)ColunasVisiveisGridVeiculos.DataHora).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasGruposControle, Value = ((int)ColunasVisiveisGridVeiculos.GrupoControle).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisVelocidade, Value = ((int)ColunasVisiveisGridVeiculos.Velocidade).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = "Manutenção", Value = ((int)ColunasVisiveisGridVeiculos.Manutencao).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = "Reserva", Value = ((int)ColunasVisiveisGridVeiculos.Reserva).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisAlarmesPendentes, Value = ((int)ColunasVisiveisGridVeiculos.AlarmesPendentes).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisMotorista, Value = ((int)ColunasVisiveisGridVeiculos.Motorista).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
            };
        }

        /// <summary>
        /// Options for the alarm status filter: all, pending and treated, each valued by its
        /// ListaAlarmes code.
        /// </summary>
        public static List<ItemSelecionavel> ListaFiltroStatusAlarmesVeiculos()
        {            
            // No item here sets Selected, so each one keeps whatever default ItemSelecionavel
            // gives it, and the caller must mark the current filter. The order is all, pending,
            // then treated, which is the order the options are offered in. Each Value is the
            // option's ListaAlarmes member cast to int and then turned into text. A code posted
            // back from the filter can therefore be parsed as an int and cast back to ListaAlarmes
            // to find the chosen status.
            return new List<ItemSelecionavel>() {
                new ItemSelecionavel() { Text = Resources.GeralVeiculos.Todos, Value = ((int)ListaAlarmes.Todos).ToString() }, 
                new ItemSelecionavel() { Text = Resources.OperacoesVeiculos.AlarmesPendentes, Value = ((int)ListaAlarmes.Pendentes).ToString() }, 
                new ItemSelecionavel() { Text = Resources.OperacoesVeiculos.AlarmesTratados, Value = ((int)ListaAlarmes.Tratados).ToString() }, 
            };
        }

    }
}
