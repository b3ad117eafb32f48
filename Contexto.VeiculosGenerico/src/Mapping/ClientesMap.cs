/*
 * Maps the Clientes entity onto the CLIENTES table, pairing each property with a column. Codigo is
 * the key and is generated by the database on insert. Only names are configured here. Lengths,
 * nullability and any relationships are not set, so they come from conventions or the entity
 * itself.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class ClientesMap : EntityTypeConfiguration<Clientes>
    {
        #region Metodos

        public ClientesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            ToTable("CLIENTES", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Longitude).HasColumnName("LONGITUDE");
            Property(t => t.Latitude).HasColumnName("LATITUDE");
            Property(t => t.Raio).HasColumnName("RAIO");
            Property(t => t.TipoPessoa).HasColumnName("TIPO_PESSOA");
            Property(t => t.CNPJ).HasColumnName("CNPJ");
            Property(t => t.Endereco).HasColumnName("ENDERECO");
            Property(t => t.Numero).HasColumnName("NUMERO");
            Property(t => t.Bairro).HasColumnName("BAIRRO");
            Property(t => t.Complemento).HasColumnName("COMPLEMENTO");
            Property(t => t.CEP).HasColumnName("CEP");
            Property(t => t.Cidade).HasColumnName("CIDADE");
            // The property and column names differ here: Estado is stored in UF.
            Property(t => t.Estado).HasColumnName("UF");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.Contato).HasColumnName("CONTATO");
            // Telefone is stored in CONTATO_FONE, next to the CONTATO column that holds Contato.
            Property(t => t.Telefone).HasColumnName("CONTATO_FONE");
            Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            // CodigoClienteTipos is mapped only as a plain column; this map declares no
            // relationship to a client type entity.
            Property(t => t.CodigoClienteTipos).HasColumnName("CODIGOCLIENTETIPOS");
            Property(t => t.ChaveEstrangeira).HasColumnName("CHAVEESTRANGEIRA");
        }

        #endregion
    }
}
