// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Aplicacao.Geral.Comunicacoes.ServicoRestSharp { }
namespace Aplicacao.Geral.Servicos.Mapeadores { }
namespace Contexto.Controle.Entidades.TasConfiguracao { }
