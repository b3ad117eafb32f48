// Namespaces que arquivos deste e de outros projetos importam (using) sem usar nada deles:
// declarados aqui, sem tipos, para que esses using compilem.
namespace Contexto.Comum.Mapeamentos { }
namespace InfraEstrutura.Dados { }
namespace Area.Comum.Components { }
namespace Area.Comum.Definicao.Controle { }
namespace Area.Comum.Facade { }
namespace Area.Comum.Filtros { }
namespace Area.Comum.GerenciadorUnidadeTrabalho { }
namespace Area.Comum.Razor { }
namespace Area.Comum.Services { }
namespace Area.Comum.Util.Filtros { }
namespace Area.Comum.ViewModel { }
