/*
 * Declares an empty singleton mode for medicine purification; it adds nothing to what BaseMode
 * provides.
 */
using com.game.Public.Message;
using com.game.vo;
using com.game.manager;
using PCustomDataType;
using Proto;
using com.game.data;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Confirm;

namespace com.game.module.MedicinePurify
{
    class MedicinePurifyMode : BaseMode<MedicinePurifyMode>
    {
    }
}
