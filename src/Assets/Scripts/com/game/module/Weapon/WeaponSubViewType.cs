namespace Assets.Scripts.com.game.module.Weapon
{
    /**幻武二级界面类型 */
    public enum WeaponSubViewType
    {
        /**幻化 */
        huanwu,
        /**锻造 */
        duanzao,
        /**炼魂 */
        lianhun,
        /**试武 */
        shiwu
    }
}
