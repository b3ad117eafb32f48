// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Dominio.Operacao.Consulta { }
namespace Dominio.Operacao.Entidades { }
namespace Extensions { }
namespace InfraEstrutura.Excecoes { }
namespace InfraEstrutura.Log { }
namespace RemObjects.DataAbstract.Attributes { }
namespace RemObjects.DataAbstract.Linq { }
namespace RemObjects.DataAbstract.Linq.Expressions { }
namespace RemObjects.DataAbstract.Schema { }
namespace RemObjects.SDK.Helpers { }
namespace RemObjects.SDK.Server { }
