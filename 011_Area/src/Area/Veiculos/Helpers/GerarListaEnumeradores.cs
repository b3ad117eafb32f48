using Dominio.Veiculos;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Web;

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
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisTipo, Value = ((int)ConstantesGeradorRelatorio.COLUNA_TIPO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisIdentificador, Value = ((int)ConstantesGeradorRelatorio.COLUNA_IDENTIFICADOR).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisDescricao, Value = ((int)ConstantesGeradorRelatorio.COLUNA_DESCRICAO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisPlaca, Value = ((int)ConstantesGeradorRelatorio.COLUNA_PLACA).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisNumeroSerie, Value = ((int)ConstantesGeradorRelatorio.COLUNA_NUMERO_SERIE).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisLinha, Value = ((int)ConstantesGeradorRelatorio.COLUNA_LINHA).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisOperacao, Value = ((int)ConstantesGeradorRelatorio.COLUNA_OPERACAO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisConectado, Value = ((int)ConstantesGeradorRelatorio.COLUNA_CONECTADO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisStatusIgnicao, Value = ((int)ConstantesGeradorRelatorio.COLUNA_STATUS_IGNICAO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisDataHora, Value = ((int)ConstantesGeradorRelatorio.COLUNA_DATAHORA).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasGruposControle, Value = ((int)ConstantesGeradorRelatorio.COLUNA_GRUPOS_CONTROLE).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisVelocidade, Value = ((int)ConstantesGeradorRelatorio.COLUNA_VELOCIDADE).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = "Manutenção", Value = ((int)ConstantesGeradorRelatorio.COLUNA_EM_MANUTENCAO).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = "Reserva", Value = ((int)ConstantesGeradorRelatorio.COLUNA_RESERVA).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false }, 
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisAlarmesPendentes, Value = ((int)ConstantesGeradorRelatorio.COLUNA_AEE_PENDENTES).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
                new ItemSelecionavel() { Text = Resources.ResourcesVeiculos.ColunasVisiveisMotorista, Value = ((int)ConstantesGeradorRelatorio.COLUNA_MOTORISTA).ToString(), Selected = selecionado.HasValue ? selecionado.Value : false },
            };
        }

        /// <summary>
        /// Options for the alarm status filter: all, pending and treated, each valued by its
        /// ListaAlarmes code.
        /// </summary>
        public static List<ItemSelecionavel> ListaFiltroStatusAlarmesVeiculos()
        {            
            return new List<ItemSelecionavel>() {
                new ItemSelecionavel() { Text = Resources.GeralVeiculos.Todos, Value = ((int)ListaAlarmes.Todos).ToString() }, 
                new ItemSelecionavel() { Text = Resources.OperacoesVeiculos.AlarmesPendentes, Value = ((int)ListaAlarmes.Pendente).ToString() }, 
                new ItemSelecionavel() { Text = Resources.OperacoesVeiculos.AlarmesTratados, Value = ((int)ListaAlarmes.Tratado).ToString() }, 
            };
        }

    }
}
