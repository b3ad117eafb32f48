/*
 * Command objects that carry the inputs of each form operation to its handler, such as
 * AtivarFormaComando to AtivarFormaManipulacaoComando. They hold data only and have no behaviour.
 * Every constructor sets all properties except SalvarFormaComando.CodigoForma, which stays 0 until
 * a caller assigns it.
 */
using InfraEstrutura.Geral;

namespace Dominio.CadastroFormas.Especificacao.Comandos
{
    public class AtivarFormaComando : Comando
    {
        public int CodigoForma { get; set; }
        /// <summary>
        /// The group whose other active forms may be finalized when this form is activated.
        /// </summary>
        public int CodigoGrupoEntidade { get; set; }

        public AtivarFormaComando(int codigoForma, int codigoGrupoEntidade)
        {
            CodigoForma = codigoForma;
            CodigoGrupoEntidade = codigoGrupoEntidade;
        }
    }

    public class AtualizarFormaComando : Comando
    {
        public Dominio.CadastroFormas.ObjetoValor.FormaOV Forma { get; set; }
        
        public AtualizarFormaComando(Dominio.CadastroFormas.ObjetoValor.FormaOV formaParametro)
        {
            Forma = formaParametro;
        }
    }

    public class ExcluirFormaComando : Comando
    {
        public int CodigoForma { get; set; }
        public int CodigoGrupoEntidade { get; set; }

        public ExcluirFormaComando(int codigoForma, int codigoGrupoEntidade)
        {
            CodigoForma = codigoForma;
            CodigoGrupoEntidade = codigoGrupoEntidade;
        }
    }

    public class ImportarFormaComando : Comando
    {
        /// <summary>
        /// The file name, company code and entity type code are stored as given, with no checks.
        /// </summary>
        public ImportarFormaComando(string nomeArquivo, int codigoEmpresa, int codigoTipoEntidade)
        {
            NomeArquivo = nomeArquivo;
            CodigoEmpresa = codigoEmpresa;
            CodigoTipoEntidade = codigoTipoEntidade;
        }

        public string NomeArquivo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoTipoEntidade { get; set; }       
    }

    public class SalvarFormaComando : Comando
    {
        /// <summary>
        /// The parameters come identifier first, then description, and feed IdentificadorEntidade
        /// and DescricaoEntidade whatever order the assignments follow.
        /// </summary>
        public SalvarFormaComando(string identificador, string descricao, int codigoGrupoEntidade, int codigoEmpresa)
        {
            DescricaoEntidade = descricao;
            IdentificadorEntidade = identificador;
            CodigoGrupoEntidade = codigoGrupoEntidade;
            CodigoEmpresa = codigoEmpresa;
        }

        public string IdentificadorEntidade { get; set; }
        public string DescricaoEntidade { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoForma { get; set; }
    }
}
