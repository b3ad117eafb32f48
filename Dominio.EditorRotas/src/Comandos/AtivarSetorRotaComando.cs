/*
 * Holds the parameters for activating a sector route: the route code, whether it refers to a
 * temporary route, the company, an optional user and an optional scheduling date. The object has
 * no logic, and the constructor only copies its arguments into the settable properties.
 */
#region Imports

using InfraEstrutura.Geral;
using System;

#endregion Imports

namespace Dominio.EditorRotas.Comandos
{
    /// <summary>
    /// Comando responsável por ativar uma rota do setor.
    /// </summary>
    public class AtivarSetorRotaComando : Comando
    {
        #region Propriedades

        public int Codigo { get; set; }

        public bool RotaTemp { get; set; }

        public DateTime? DataAgendamento { get; set; }

        public int CodigoEmpresa { get; set; }

        public int? CodigoUsuario { get; set; }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// The scheduling date may be omitted and then stays null. The user code may also be null.
        /// </summary>
        public AtivarSetorRotaComando(int codigo, bool rotaTemp, int codigoEmpresa, int? codigoUsuario, DateTime? dataAgendamento = default(DateTime?))
        {
            Codigo = codigo;
            RotaTemp = rotaTemp;
            DataAgendamento = dataAgendamento;
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
        }

        #endregion Construtores
    }
}
