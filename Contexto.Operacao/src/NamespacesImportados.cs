// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace InfraEstrutura.Geral.Database { }
namespace InfraEstrutura.Geral.Database.Extensions { }
namespace InfraEstrutura.Geral.GenericasExtensions { }
