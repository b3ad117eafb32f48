using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando que será utilizado para salvar uma contestação
    /// </summary>
    public class SalvarContestacaoComando : Comando
    {
        /// <summary>
        /// These are the contested stretches. Pacmans marks whether the dispute is by Pacman and
        /// has to match the company's dispute type for approval to find it.
        /// </summary>
        public List<Pacman> Trechos { get; set; }        
        public int CodigoSetor { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoEmpresa { get; set; }
        public DateTime DataColeta { get; set; }        
        public String Observacao { get; set; }
        public Contexto.Setores.Tipos.StatusContestacao Status { get; set; }
        public Boolean Pacmans { get; set; }        

        /// <summary>
        /// Construtor da classe do comando de cadastro de contestação
        /// </summary>        
        /// <param name="codigoSetor">Código do setor</param>        
        /// <param name="observacao">Observação realizada no cadastro da contestação</param>        
        /// <param name="codigoUsuario">Código do usuário</param>        
        public SalvarContestacaoComando(List<Pacman> trechos, int codigoSetor, DateTime dataColeta, String observacao, int codigoUsuario, int codigoEmpresa, Contexto.Setores.Tipos.StatusContestacao status, Boolean pacmans)
        {
            Trechos = trechos;            
            CodigoSetor = codigoSetor;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
            DataColeta = dataColeta;
            Observacao = observacao;
            Status = status;
            Pacmans = pacmans;
        }
    }
}
