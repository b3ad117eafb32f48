/*
 * Wraps one manual sector record, including its nested apontamentos, together with the company and
 * the acting user, all set once through the constructor.
 */
using Dominio.EditorRD.ObjetoValor.Comando;
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class ApontamentosComando : Comando
    {
        public int CodigoEmpresa { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public RDSetorManual Apontamento { get; set; }

        public ApontamentosComando(RDSetorManual apontamento, int codigoEmpresa, int codigoUsuario, string nomeUsuario)
        {
            // The reference is stored as passed; nothing here copies it or rejects null.
            Apontamento = apontamento;
            CodigoEmpresa = codigoEmpresa;
            CodigoUsuario = codigoUsuario;
            NomeUsuario = nomeUsuario;
        }
    }
}
