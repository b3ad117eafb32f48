// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Area.Comum.Facade { }
namespace Dominio.Controle.ObjetoValor.Extensions { }
namespace InfraEstrutura.Cache { }
namespace InfraEstrutura.Geral.CQRS.Interceptor { }
