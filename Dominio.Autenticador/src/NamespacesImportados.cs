// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace AplicacaoGeral.ObjetoValor.Entidades { }
namespace AplicacaoGeral.ObjetoValor.Geral { }
namespace AplicacaoGeral.ObjetoValor.Acesso { }
namespace Dominio.Geral.Entidades { }
namespace Dominio.Autenticador.Entidades { }
namespace Dominio.Autenticador.Comum { }
namespace Dominio.Autenticador.Modelo.DTO { }
