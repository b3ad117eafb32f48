/*
 * Value objects for alerts. Alerta holds one alert plus read-only display text built from its
 * fields. Alertas pairs a list of alerts with a count, and AlertaMsgAtualizaOV carries only a
 * company code.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System;
    using System.Collections.Generic;
    using InfraEstrutura;
    using InfraEstrutura.Geral;
    using Contexto.Controle.Enum;
    using InfraEstrutura.Enumeradores;

    public class Alerta
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public TiposLogicos Critico { get; set; }
        public TiposIcones Icone { get; set; }
        public TiposLogicos Apagado { get; set; }
        public DateTime DataInsercao { get; set; }

        public int CodigoEmpresa { get; set; }

        public string DataInsercaoFormatada
        {
            // In this custom format the "/" and ":" are replaced by the current culture's
            // separators, so the text depends on the thread culture.
            get { return DataInsercao.ToString("dd/MM/yyyy HH:mm"); }
        }

        public string ClasseIcone
        {
            get { return Icone.Descricao(); }
            set { Icone = value.GetEnumFromString<TiposIcones>(); }
        }

        public string IsCritico
        {
            // Any value other than TiposLogicos.True shows as "Não".
            get { return Critico == TiposLogicos.True ? "Sim" : "Não"; }
        }
    }

    public class AlertaMsgAtualizaOV
    {
        public int CodigoEmpresa { get; set; }
    }

    public class Alertas
    {
        public List<Alerta> ListaAlertas { get; set; }
        public int QtdAlertas { get; set; }
    }
}
