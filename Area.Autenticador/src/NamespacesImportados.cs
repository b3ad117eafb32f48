// Namespaces que arquivos deste projeto importam (using) sem usar nada deles: declarados aqui,
// sem tipos, para que esses using compilem.
namespace Dominio.Comum.ModulosSistema.EntidadesOpcoes { }
