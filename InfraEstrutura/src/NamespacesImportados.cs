// Namespaces que arquivos do projeto importam (using) sem usar nada deles: declarados aqui, sem
// tipos, para que esses using compilem.
namespace InfraEstrutura.Util.Dicionarios { }
namespace InfraEstrutura.Util.EntityCode { }
namespace Dominio.Geral.Excecoes { }
namespace Dominio.Geral.Notificacoes { }
