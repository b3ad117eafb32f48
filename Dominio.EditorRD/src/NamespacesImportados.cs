// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.RD.Contratos { }
namespace Contexto.RD.Interceptors { }
namespace Contexto.RD.Repositorios.Listagens { }
namespace Dominio.EditorRD.Dados { }
namespace Dominio.EditorRD.ObjetoValor.ParametroEntrada { }
namespace Dominio.Geral.Contratos.Servicos { }
namespace Dominio.Geral.Excecoes { }
namespace Dominio.Geral.Servicos { }
namespace InfraEstrutura.Geral.CQRS.Comando.Mapear.Attributes { }
namespace InfraEstrutura.Geral.Excecoes { }
namespace InfraEstrutura.Geral.Logger { }
namespace InfraEstrutura.Geral.Validacao { }
