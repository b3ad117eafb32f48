/*
 * Maps the Clientes entity onto the CLIENTES table in the Firebird schema, with Codigo as a
 * database-generated key. Most properties use an upper-case column with the same name, and the
 * exceptions are noted where they are set. No length, required or relationship rules are
 * configured here, so any such rules come from the entity class or from EF conventions.
 */
using Contexto.Setores.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ClientesMap : EntityTypeConfiguration<Clientes>
    {
        public ClientesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Identity means EF leaves any Codigo set before saving out of the INSERT and reads
            // the generated value back afterwards.
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("CLIENTES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Raio).HasColumnName("RAIO");
            // The underscore in TIPO_PESSOA means the column name is not just the property name in
            // upper case.
            Property(t => t.TipoPessoa).HasColumnName("TIPO_PESSOA");
            Property(t => t.CNPJ).HasColumnName("CNPJ");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Numero).HasColumnName("NUMERO");
            Property(t => t.Bairro).HasColumnName("BAIRRO");
            Property(t => t.Complemento).HasColumnName("COMPLEMENTO");
            Property(t => t.CEP).HasColumnName("CEP");
            Property(t => t.Cidade).HasColumnName("CIDADE");
            // Estado is stored in the UF column, not in a column named after the property.
            Property(t => t.Estado).HasColumnName("UF");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Contato).HasColumnName("CONTATO");
            // Telefone is stored in CONTATO_FONE rather than in a column named after it.
            Property(t => t.Telefone).HasColumnName("CONTATO_FONE");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            Property(t => t.CodigoClienteTipos).HasColumnName("CODIGOCLIENTETIPOS");
            Property(t => t.ChaveEstrangeira).HasColumnName("CHAVEESTRANGEIRA");
        }
    }
}
