/*
 * Describes a driver's online state change for one company, with the vehicle's code, identifier
 * and type and the moment of the change.
 */
using System;
using Aplicacao.Geral.Componente.Utils;
using Dominio.ChatWeb.Enumeradores;

namespace Dominio.ChatWeb.ObjetoValor
{
    public class MotoristaOnlineEvent
    {
        /// <summary>
        /// Read-only: the type text always comes from TipoEvento.MotoristaOnline via Descricao()
        /// and cannot be set.
        /// </summary>
        public string Tipo { get { return TipoEvento.MotoristaOnline.Descricao(); } }
        public int CodigoEmpresa { get; set; }
        public string Matricula { get; set; }
        public bool Online { get; set; }
        public string CodigoVeiculo { get; set; }
        public string IdentificadorVeiculo { get; set; }
        public string CodigoTipoVeiculo { get; set; }
        public DateTime DataHora { get; set; }
    
    }
}
