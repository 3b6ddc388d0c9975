/*
 * Declares testing and resetting a database connection from a ConfigBO, with an out error string.
 */
using System;
using PosTunnel.database.bo;

namespace PosTunnel.database
{
    public interface IDbConfigService{
    
        bool testConnection(ConfigBO config, out String error);

        bool resetConnection(ConfigBO config, out String error);
    }
}
