using Contexto.Setores.Tipos;
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Manual entry of sector work by a vehicle, with its entries, history and collections.
    /// </summary>
    public class SetorManual
    {
        #region Propriedades

        /// <summary>
        ///     Código do setor manual
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        ///     Código do setor realizado
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        /// <summary>
        ///     Código do veículo
        /// </summary>
        public int CodigoVeiculo { get; set; }

        /// <summary>
        ///     Código da empresa
        /// </summary>
        public int CodigoEmpresa { get; set; }

        /// <summary>
        ///     Código da máquina
        /// </summary>
        public int CodigoMacro { get; set; }

        /// <summary>
        ///     Versão do setor manual
        /// </summary>
        public string Versao { get; set; }

        /// <summary>
        ///     CRC do setor manual
        /// </summary>
        public string CRC { get; set; }

        /// <summary>
        ///     Descrição da macro
        /// </summary>
        public string MacroDescricao { get; set; }

        /// <summary>
        ///     Controle da ativação
        /// </summary>
        public string Controle { get; set; }

        /// <summary>
        ///     Data/Hora de início informada pelo usuário (na geração do apontamento)
        /// </summary>
        public DateTime? DataHoraInicio { get; set; }

        /// <summary>
        ///     Data/Hora de fim informada pelo usuário (na geração do apontamento)
        /// </summary>
        public DateTime? DataHoraFim { get; set; }

        /// <summary>
        ///     Data da execução
        /// </summary>
        public DateTime DataExecucao { get; set; }

        /// <summary>
        ///     Data/Hora da inserção no banco de dados
        /// </summary>
        public DateTime DataHoraInsercao { get; set; }

        /// <summary>
        ///     Indica se o setor manual está apagado logicamente ou não
        /// </summary>
        public TiposLogicos Apagado { get; set; }

        /// <summary>
        ///     Indica se o setor manual foi homologado pelo usuário
        /// </summary>
        public TiposLogicos Homologado { get; set; }

        /// <summary>
        ///     Indica se foi reprovado
        /// </summary>
        public string Reprovado { get; set; }

        /// <summary>
        ///     Apontamentos realizados para o setor manual
        /// </summary>
        public virtual ICollection<SetorManualApontamento> Apontamentos { get; set; }

        /// <summary>
        ///     Históricos do setor manual
        /// </summary>
        public virtual ICollection<SetorManualHistorico> Historicos { get; set; }

        /// <summary>
        ///     Coletas realizadas para o setor manual
        /// </summary>
        public virtual ICollection<SetorManualColeta> Coletas { get; set; }

        /// <summary>
        ///     Setor Realizado
        /// </summary>
        public virtual SetorRealizado SetorRealizado { get; set; }

        /// <summary>
        ///     Setor
        /// </summary>
        public virtual Setor Setor { get; set; }

        /// <summary>
        ///     Veículo
        /// </summary>
        public virtual Veiculo Veiculo { get; set; }

        /// <summary>
        ///     Empresa
        /// </summary>
        public virtual Empresa Empresa { get; set; }
    

        /// <summary>
        ///     Data/Hora da ultima vez que o apontamento foi modificado.
        /// </summary>
        public DateTime? DataHoraModificado { get; set; }



        /// <summary>
        ///     Motorista - Matricula
        /// </summary>
        public string MatriculaMotorista { get; set; }

        /// <summary>
        ///     Motorista - Nome
        /// </summary>
        public string NomeMotorista { get; set; }


        /// <summary>
        /// Recovery version, used together with RecuperarRdOriginal.
        /// </summary>
        public int VersaoRecuperacao { get; set; }

        public TiposLogicos RecuperarRdOriginal { get; set; }

        public int CodigoOperacao { get; set; }

        public string Turno { get; set; }

        /// <summary>
        /// Turno text and CodigoTurno are kept side by side; nothing here keeps them consistent.
        /// </summary>
        public int? CodigoTurno { get; set; }

        #endregion
    }
}
