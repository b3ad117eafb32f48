// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Contexto.Terminais.Hubs { }
namespace Dominio.Terminais.CQRS.Comando { }
namespace Dominio.Terminais.Excecoes { }
namespace Dominio.Terminais.Tipos { }
namespace Dominio.Terminais.Servicos.Aplicacao.Cache { }
namespace Dominio.Terminais.Servicos.Dados.Terminais { }
namespace InfraEstrutura.Geral.ORM.UoW { }
